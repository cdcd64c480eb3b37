using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// A temper slot of an equipment piece: the slot, whether its value is a percentage (1/10000), the value.
/// Wire order: slot, isPerc, val.
/// </summary>
[Serializable]
public class PTemper : BaseProto
{
	public byte slot;
	public bool isPerc;
	public uint val;

	public void read(MemoryStream msdata)
	{
		slot = proto_util.readUByte(msdata);
		isPerc = proto_util.readBool(msdata);
		val = proto_util.readUInt(msdata);
	}

	public void write(MemoryStream msdata)
	{
		proto_util.writeUByte(msdata, slot);
		proto_util.writeBool(msdata, isPerc);
		proto_util.writeUInt(msdata, val);
	}

	public static void readLoop(MemoryStream msdata, List<PTemper> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PTemper child = new PTemper();
			child.read(msdata);
			p.Add(child);
		}
	}

	public static void writeLoop(MemoryStream msdata, List<PTemper> p)
	{
		proto_util.writeShort(msdata, (short)p.Count);
		foreach (PTemper child in p)
		{
			child.write(msdata);
		}
	}
}
}
