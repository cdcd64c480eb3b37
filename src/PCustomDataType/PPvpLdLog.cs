using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>One line of the day's melee log: time (seconds into the fight), kind (LogType), the role named with its title, the other role's title, the score won.</summary>
[Serializable]
public class PPvpLdLog : BaseProto
{
	public uint time;
	public byte type;
	public string name;
	public uint titleId;
	public uint titleId1;
	public uint score;

	public void read(MemoryStream msdata)
	{
		time = proto_util.readUInt(msdata);
		type = proto_util.readUByte(msdata);
		name = proto_util.readString(msdata);
		titleId = proto_util.readUInt(msdata);
		titleId1 = proto_util.readUInt(msdata);
		score = proto_util.readUInt(msdata);
	}

	public static void readLoop(MemoryStream msdata, List<PPvpLdLog> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PPvpLdLog child = new PPvpLdLog();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
