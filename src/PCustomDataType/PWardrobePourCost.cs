using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// The cost of one kind of infusion: the item and how many, and the range of the rate it adds (hundredths of a percent).
/// Wire order: type, goodsId, num, min, max.
/// </summary>
[Serializable]
public class PWardrobePourCost : BaseProto
{
	public byte type;
	public uint goodsId;
	public uint num;
	public uint min;
	public uint max;

	public void read(MemoryStream msdata)
	{
		type = proto_util.readUByte(msdata);
		goodsId = proto_util.readUInt(msdata);
		num = proto_util.readUInt(msdata);
		min = proto_util.readUInt(msdata);
		max = proto_util.readUInt(msdata);
	}

	public static void readLoop(MemoryStream msdata, List<PWardrobePourCost> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PWardrobePourCost child = new PWardrobePourCost();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
