using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// A store entry with its price and purchase limits; count is what is left of sum.
/// Wire order: id, name, describe, items, moneyType, price, value, count, sum, vipLimit, giveMax, saleType, subType, order, tag, effect, startTime, endTime.
/// </summary>
[Serializable]
public class PLimitGoods : BaseProto
{
	public uint id;
	public string name;
	public string describe;
	public List<PGoodsSimple> items;
	public byte moneyType;
	public uint price;
	public uint value;
	public uint count;
	public uint sum;
	public byte vipLimit;
	public uint giveMax;
	public byte saleType;
	public byte subType;
	public ushort order;
	public byte tag;
	public uint effect;
	public uint startTime;
	public uint endTime;

	public PLimitGoods()
	{
		name = string.Empty;
		describe = string.Empty;
		items = new List<PGoodsSimple>();
	}

	public void read(MemoryStream msdata)
	{
		id = proto_util.readUInt(msdata);
		name = proto_util.readString(msdata);
		describe = proto_util.readString(msdata);
		PGoodsSimple.readLoop(msdata, items);
		moneyType = proto_util.readUByte(msdata);
		price = proto_util.readUInt(msdata);
		value = proto_util.readUInt(msdata);
		count = proto_util.readUInt(msdata);
		sum = proto_util.readUInt(msdata);
		vipLimit = proto_util.readUByte(msdata);
		giveMax = proto_util.readUInt(msdata);
		saleType = proto_util.readUByte(msdata);
		subType = proto_util.readUByte(msdata);
		order = proto_util.readUShort(msdata);
		tag = proto_util.readUByte(msdata);
		effect = proto_util.readUInt(msdata);
		startTime = proto_util.readUInt(msdata);
		endTime = proto_util.readUInt(msdata);
	}

	public static void readLoop(MemoryStream msdata, List<PLimitGoods> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PLimitGoods child = new PLimitGoods();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
