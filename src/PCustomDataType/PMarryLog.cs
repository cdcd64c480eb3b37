using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// A line of the wedding log: the couple, what happened (type) and when.
/// Wire order: ridA, nameA, ridB, nameB, type, time, isGoing.
/// </summary>
[Serializable]
public class PMarryLog : BaseProto
{
	public ulong ridA;
	public string nameA = string.Empty;
	public ulong ridB;
	public string nameB = string.Empty;
	public byte type;
	public uint time;
	public bool isGoing;

	public void read(MemoryStream msdata)
	{
		ridA = proto_util.readULong(msdata);
		nameA = proto_util.readString(msdata);
		ridB = proto_util.readULong(msdata);
		nameB = proto_util.readString(msdata);
		type = proto_util.readUByte(msdata);
		time = proto_util.readUInt(msdata);
		isGoing = proto_util.readBool(msdata);
	}

	public static void readLoop(MemoryStream msdata, List<PMarryLog> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PMarryLog child = new PMarryLog();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
