using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// A goods on the auction house: its sale id, the goods and count, the price, when the sale ends, its state (2: out of time), whether this player watches it and how many do.
/// Wire order: id, goodsId, count, price, endTime, status, isAttention, attentionNum.
/// </summary>
[Serializable]
public class PAuctionHouse : BaseProto
{
	public uint id;
	public uint goodsId;
	public uint count;
	public uint price;
	public uint endTime;
	public byte status;
	public bool isAttention;
	public uint attentionNum;

	public void read(MemoryStream msdata)
	{
		id = proto_util.readUInt(msdata);
		goodsId = proto_util.readUInt(msdata);
		count = proto_util.readUInt(msdata);
		price = proto_util.readUInt(msdata);
		endTime = proto_util.readUInt(msdata);
		status = proto_util.readUByte(msdata);
		isAttention = proto_util.readBool(msdata);
		attentionNum = proto_util.readUInt(msdata);
	}

	public static void readLoop(MemoryStream msdata, List<PAuctionHouse> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PAuctionHouse child = new PAuctionHouse();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
