using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// A role on the player's black list: its guild and when it was blocked.
/// Wire order: roleId, name, job, guildName, time.
/// </summary>
[Serializable]
public class PRelationBlack : BaseProto
{
	public ulong roleId;
	public string name = string.Empty;
	public byte job;
	public string guildName = string.Empty;
	public uint time;

	public void read(MemoryStream msdata)
	{
		roleId = proto_util.readULong(msdata);
		name = proto_util.readString(msdata);
		job = proto_util.readUByte(msdata);
		guildName = proto_util.readString(msdata);
		time = proto_util.readUInt(msdata);
	}

	public static void readLoop(MemoryStream msdata, List<PRelationBlack> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PRelationBlack child = new PRelationBlack();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
