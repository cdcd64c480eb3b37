using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// One row of the guild boss damage ranking: the role, its rank, name, vip level and damage.
/// Wire order: roleId, rank, name, vip, damage.
/// </summary>
[Serializable]
public class PGuildBossRank : BaseProto
{
	public ulong roleId;
	public ushort rank;
	public string name;
	public byte vip;
	public ulong damage;

	public PGuildBossRank()
	{
		name = string.Empty;
	}

	public void read(MemoryStream msdata)
	{
		roleId = proto_util.readULong(msdata);
		rank = proto_util.readUShort(msdata);
		name = proto_util.readString(msdata);
		vip = proto_util.readUByte(msdata);
		damage = proto_util.readULong(msdata);
	}

	public static void readLoop(MemoryStream msdata, List<PGuildBossRank> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PGuildBossRank child = new PGuildBossRank();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
