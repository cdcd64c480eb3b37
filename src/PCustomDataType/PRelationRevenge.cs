using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// A role that killed the player: its guild, how much the player hates it and when it killed.
/// Wire order: roleId, name, job, guildName, hate, killTime.
/// </summary>
[Serializable]
public class PRelationRevenge : BaseProto
{
	public ulong roleId;
	public string name = string.Empty;
	public byte job;
	public string guildName = string.Empty;
	public uint hate;
	public uint killTime;

	public void read(MemoryStream msdata)
	{
		roleId = proto_util.readULong(msdata);
		name = proto_util.readString(msdata);
		job = proto_util.readUByte(msdata);
		guildName = proto_util.readString(msdata);
		hate = proto_util.readUInt(msdata);
		killTime = proto_util.readUInt(msdata);
	}

	public static void readLoop(MemoryStream msdata, List<PRelationRevenge> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PRelationRevenge child = new PRelationRevenge();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
