using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// A flower sending seen by all: sender, receiver, kind, count and when.
/// Wire order: sender, receiver, type, num, presentTime.
/// </summary>
[Serializable]
public class PFlowerGlobal : BaseProto
{
	public PFlowerRole sender;
	public PFlowerRole receiver;
	public byte type;
	public uint num;
	public uint presentTime;

	public void read(MemoryStream msdata)
	{
		sender = new PFlowerRole();
		sender.read(msdata);
		receiver = new PFlowerRole();
		receiver.read(msdata);
		type = proto_util.readUByte(msdata);
		num = proto_util.readUInt(msdata);
		presentTime = proto_util.readUInt(msdata);
	}

	public static void readLoop(MemoryStream msdata, List<PFlowerGlobal> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PFlowerGlobal child = new PFlowerGlobal();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
