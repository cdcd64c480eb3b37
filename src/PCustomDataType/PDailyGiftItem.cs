using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// One gift of the daily gifts: the value that unlocks it and the items it gives.
/// Wire order: val, reward.
/// </summary>
[Serializable]
public class PDailyGiftItem : BaseProto
{
	public uint val;
	public List<PGoodsSimple> reward = new List<PGoodsSimple>();

	public void read(MemoryStream msdata)
	{
		val = proto_util.readUInt(msdata);
		PGoodsSimple.readLoop(msdata, reward);
	}

	public static void readLoop(MemoryStream msdata, List<PDailyGiftItem> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PDailyGiftItem child = new PDailyGiftItem();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
