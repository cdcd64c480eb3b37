using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// A magic crystal exchange offer: its id, the limit kind (0 none, 1 a day, other kinds their
/// own text), how many are left, what it costs and the item it gives.
/// Wire order: id, type, count, costList, goodsId, num, bind.
/// </summary>
[Serializable]
public class PDailyExchange : BaseProto
{
	public ushort id;
	public byte type;
	public ushort count;
	public List<PGoodsSimple> costList = new List<PGoodsSimple>();
	public uint goodsId;
	public uint num;
	public byte bind;

	public void read(MemoryStream msdata)
	{
		id = proto_util.readUShort(msdata);
		type = proto_util.readUByte(msdata);
		count = proto_util.readUShort(msdata);
		PGoodsSimple.readLoop(msdata, costList);
		goodsId = proto_util.readUInt(msdata);
		num = proto_util.readUInt(msdata);
		bind = proto_util.readUByte(msdata);
	}

	public static void readLoop(MemoryStream msdata, List<PDailyExchange> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PDailyExchange child = new PDailyExchange();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
