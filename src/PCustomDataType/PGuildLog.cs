using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// One line of the guild log: its kind (OperLogType), when, the one or two names it is about,
/// and two numbers (an item id or a position, and a count).
/// Wire order: type, time, name1, name2, param1, param2.
/// </summary>
[Serializable]
public class PGuildLog : BaseProto
{
	public byte type;
	public uint time;
	public string name1;
	public string name2;
	public uint param1;
	public uint param2;

	public PGuildLog()
	{
		name1 = string.Empty;
		name2 = string.Empty;
	}

	public void read(MemoryStream msdata)
	{
		type = proto_util.readUByte(msdata);
		time = proto_util.readUInt(msdata);
		name1 = proto_util.readString(msdata);
		name2 = proto_util.readString(msdata);
		param1 = proto_util.readUInt(msdata);
		param2 = proto_util.readUInt(msdata);
	}

	public static void readLoop(MemoryStream msdata, List<PGuildLog> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PGuildLog child = new PGuildLog();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
