using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// A goods slot of a store: its position, the goods and how many come in one buy, what is left of the buy limit, the limit kind (2: limited) and the price.
/// Wire order: pos, goodsId, num, count, countLimit, type, priceType, price.
/// </summary>
[Serializable]
public class PShopItem : BaseProto
{
	public byte pos;
	public uint goodsId;
	public uint num;
	public uint count;
	public uint countLimit;
	public byte type;
	public byte priceType;
	public uint price;

	public void read(MemoryStream msdata)
	{
		pos = proto_util.readUByte(msdata);
		goodsId = proto_util.readUInt(msdata);
		num = proto_util.readUInt(msdata);
		count = proto_util.readUInt(msdata);
		countLimit = proto_util.readUInt(msdata);
		type = proto_util.readUByte(msdata);
		priceType = proto_util.readUByte(msdata);
		price = proto_util.readUInt(msdata);
	}

	public static void readLoop(MemoryStream msdata, List<PShopItem> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PShopItem child = new PShopItem();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
