using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// A goods of an NPC shop: its shelf id, the goods, the money kind and price.
/// Wire order: id, goodsId, priceType, price.
/// </summary>
[Serializable]
public class PNpcShopGoods : BaseProto
{
	public ushort id;
	public uint goodsId;
	public byte priceType;
	public uint price;

	public void read(MemoryStream msdata)
	{
		id = proto_util.readUShort(msdata);
		goodsId = proto_util.readUInt(msdata);
		priceType = proto_util.readUByte(msdata);
		price = proto_util.readUInt(msdata);
	}

	public static void readLoop(MemoryStream msdata, List<PNpcShopGoods> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PNpcShopGoods child = new PNpcShopGoods();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
