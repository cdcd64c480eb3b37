using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// A wedding being held or booked: the couple, its kind, its time and whether it is on now.
/// Wire order: ridA, nameA, ridB, nameB, type, time, isGoing.
/// </summary>
[Serializable]
public class PCurrentWedding : BaseProto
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

	public static void readLoop(MemoryStream msdata, List<PCurrentWedding> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PCurrentWedding child = new PCurrentWedding();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
