using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// A goods stack in the guild depot: its depot id, goods id, count and bind, and its auction
/// price (0 while not up for auction) and the number of bids on it.
/// Wire order: id, goodsId, num, bind, auctionPrice, auctionNum.
/// </summary>
[Serializable]
public class PGuildItem : BaseProto
{
	public uint id;
	public uint goodsId;
	public uint num;
	public byte bind;
	public uint auctionPrice;
	public ushort auctionNum;

	public void read(MemoryStream msdata)
	{
		id = proto_util.readUInt(msdata);
		goodsId = proto_util.readUInt(msdata);
		num = proto_util.readUInt(msdata);
		bind = proto_util.readUByte(msdata);
		auctionPrice = proto_util.readUInt(msdata);
		auctionNum = proto_util.readUShort(msdata);
	}

	public static void readLoop(MemoryStream msdata, List<PGuildItem> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PGuildItem child = new PGuildItem();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
