using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// A tier of a pay activity: its index, price, VIP level needed, buy limit and times bought, state, and the goods it gives.
/// Wire order: index, value, vip, limit, count, state, reward.
/// </summary>
[Serializable]
public class PSuperGiftData : BaseProto
{
	public byte index;
	public uint value;
	public byte vip;
	public byte limit;
	public byte count;
	public byte state;
	public List<PGoodsSimple> reward = new List<PGoodsSimple>();

	public void read(MemoryStream msdata)
	{
		index = proto_util.readUByte(msdata);
		value = proto_util.readUInt(msdata);
		vip = proto_util.readUByte(msdata);
		limit = proto_util.readUByte(msdata);
		count = proto_util.readUByte(msdata);
		state = proto_util.readUByte(msdata);
		PGoodsSimple.readLoop(msdata, reward);
	}

	public static void readLoop(MemoryStream msdata, List<PSuperGiftData> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PSuperGiftData child = new PSuperGiftData();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
