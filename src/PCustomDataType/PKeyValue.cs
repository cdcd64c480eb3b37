using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// A key and its value (attribute id and amount, item id and count, and so on).
/// Wire order: key, val.
/// </summary>
[Serializable]
public class PKeyValue : BaseProto
{
	public uint key;
	public uint val;

	public void read(MemoryStream msdata)
	{
		key = proto_util.readUInt(msdata);
		val = proto_util.readUInt(msdata);
	}

	public void write(MemoryStream msdata)
	{
		proto_util.writeUInt(msdata, key);
		proto_util.writeUInt(msdata, val);
	}

	public static void readLoop(MemoryStream msdata, List<PKeyValue> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PKeyValue child = new PKeyValue();
			child.read(msdata);
			p.Add(child);
		}
	}

	public static void writeLoop(MemoryStream msdata, List<PKeyValue> p)
	{
		proto_util.writeShort(msdata, (short)p.Count);
		foreach (PKeyValue child in p)
		{
			child.write(msdata);
		}
	}

	public PKeyValue DeepCopy()
	{
		MemoryStream stream = new MemoryStream();
		this.write(stream);
		stream.Position = 0;
		PKeyValue newProto = new PKeyValue();
		newProto.read(stream);
		return newProto;
	}
}
}
