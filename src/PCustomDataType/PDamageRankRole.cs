using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// A place on a boss's damage rank: the role, his VIP level and the damage done. Wire order: id, name,
/// vip, totalDamage.
/// </summary>
[Serializable]
public class PDamageRankRole : BaseProto
{
	public ulong id;
	public string name;
	public byte vip;
	public ulong totalDamage;

	public void read(MemoryStream msdata)
	{
		id = proto_util.readULong(msdata);
		name = proto_util.readString(msdata);
		vip = proto_util.readUByte(msdata);
		totalDamage = proto_util.readULong(msdata);
	}

	public static void readLoop(MemoryStream msdata, List<PDamageRankRole> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PDamageRankRole child = new PDamageRankRole();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
