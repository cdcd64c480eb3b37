using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// An appraised attribute of an equipment item; isPerc marks val as hundredths of a percent.
/// Wire order: type, val, color, isPerc.
/// </summary>
[Serializable]
public class PEquipAppraise : BaseProto
{
	public byte type;
	public uint val;
	public byte color;
	public bool isPerc;

	public void read(MemoryStream msdata)
	{
		type = proto_util.readUByte(msdata);
		val = proto_util.readUInt(msdata);
		color = proto_util.readUByte(msdata);
		isPerc = proto_util.readBool(msdata);
	}

	public void write(MemoryStream msdata)
	{
		proto_util.writeUByte(msdata, type);
		proto_util.writeUInt(msdata, val);
		proto_util.writeUByte(msdata, color);
		proto_util.writeBool(msdata, isPerc);
	}

	public static void readLoop(MemoryStream msdata, List<PEquipAppraise> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PEquipAppraise child = new PEquipAppraise();
			child.read(msdata);
			p.Add(child);
		}
	}

	public static void writeLoop(MemoryStream msdata, List<PEquipAppraise> p)
	{
		proto_util.writeShort(msdata, (short)p.Count);
		foreach (PEquipAppraise child in p)
		{
			child.write(msdata);
		}
	}
}
}
