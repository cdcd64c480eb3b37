using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// A goods of the treasure exchange shop: its shelf id, the goods and count, the score it costs.
/// Wire order: id, goodsId, num, price.
/// </summary>
[Serializable]
public class PBetExchangeItem : BaseProto
{
	public uint id;
	public uint goodsId;
	public uint num;
	public uint price;

	public void read(MemoryStream msdata)
	{
		id = proto_util.readUInt(msdata);
		goodsId = proto_util.readUInt(msdata);
		num = proto_util.readUInt(msdata);
		price = proto_util.readUInt(msdata);
	}

	public static void readLoop(MemoryStream msdata, List<PBetExchangeItem> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PBetExchangeItem child = new PBetExchangeItem();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
