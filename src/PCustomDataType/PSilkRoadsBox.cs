using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// One box of a caravan run: its position, the goods it asks for and how many, how many were loaded, whether help was asked, and its reward. Wire order: pos, goodsId, num, nowNum, isHelp, reward.
/// </summary>
[Serializable]
public class PSilkRoadsBox : BaseProto
{
	public byte pos;
	public uint goodsId;
	public uint num;
	public uint nowNum;
	public byte isHelp;
	public PGoodsSimple reward = new PGoodsSimple();

	public void read(MemoryStream msdata)
	{
		pos = proto_util.readUByte(msdata);
		goodsId = proto_util.readUInt(msdata);
		num = proto_util.readUInt(msdata);
		nowNum = proto_util.readUInt(msdata);
		isHelp = proto_util.readUByte(msdata);
		reward.read(msdata);
	}

	public static void readLoop(MemoryStream msdata, List<PSilkRoadsBox> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PSilkRoadsBox child = new PSilkRoadsBox();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
