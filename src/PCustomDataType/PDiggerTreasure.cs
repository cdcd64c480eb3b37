using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// One dig result: its kind, goods id and amount. Wire order: type, id, num.
/// </summary>
[Serializable]
public class PDiggerTreasure : BaseProto
{
	public byte type;
	public uint id;
	public uint num;

	public void read(MemoryStream msdata)
	{
		type = proto_util.readUByte(msdata);
		id = proto_util.readUInt(msdata);
		num = proto_util.readUInt(msdata);
	}

	public static void readLoop(MemoryStream msdata, List<PDiggerTreasure> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PDiggerTreasure child = new PDiggerTreasure();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
