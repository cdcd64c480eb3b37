using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// A strengthen attribute of a ring: the attribute (PropertyConst), its flat value and its percentage (1/10000).
/// Wire order: type, fixedVal, percVal.
/// </summary>
[Serializable]
public class PRingAttr : BaseProto
{
	public int type;
	public uint fixedVal;
	public uint percVal;

	public void read(MemoryStream msdata)
	{
		type = proto_util.readInt(msdata);
		fixedVal = proto_util.readUInt(msdata);
		percVal = proto_util.readUInt(msdata);
	}

	public void write(MemoryStream msdata)
	{
		proto_util.writeInt(msdata, type);
		proto_util.writeUInt(msdata, fixedVal);
		proto_util.writeUInt(msdata, percVal);
	}

	public static void readLoop(MemoryStream msdata, List<PRingAttr> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PRingAttr child = new PRingAttr();
			child.read(msdata);
			p.Add(child);
		}
	}

	public static void writeLoop(MemoryStream msdata, List<PRingAttr> p)
	{
		proto_util.writeShort(msdata, (short)p.Count);
		foreach (PRingAttr child in p)
		{
			child.write(msdata);
		}
	}
}
}
