using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// A player asking to join the guild, as the apply list shows him.
/// Wire order: id, name, job, lvl, vip.
/// </summary>
[Serializable]
public class PGuildApplyMember : BaseProto
{
	public ulong id;
	public string name;
	public byte job;
	public ushort lvl;
	public byte vip;

	public PGuildApplyMember()
	{
		name = string.Empty;
	}

	public void read(MemoryStream msdata)
	{
		id = proto_util.readULong(msdata);
		name = proto_util.readString(msdata);
		job = proto_util.readUByte(msdata);
		lvl = proto_util.readUShort(msdata);
		vip = proto_util.readUByte(msdata);
	}

	public static void readLoop(MemoryStream msdata, List<PGuildApplyMember> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PGuildApplyMember child = new PGuildApplyMember();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
