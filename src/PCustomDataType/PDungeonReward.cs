using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// What one run of a dungeon gave: experience, gold and goods. Wire order: exp, gold, goods.
/// </summary>
[Serializable]
public class PDungeonReward : BaseProto
{
	public uint exp;
	public uint gold;
	public List<PGoodsSimple> goods = new List<PGoodsSimple>();

	public void read(MemoryStream msdata)
	{
		exp = proto_util.readUInt(msdata);
		gold = proto_util.readUInt(msdata);
		PGoodsSimple.readLoop(msdata, goods);
	}

	public static void readLoop(MemoryStream msdata, List<PDungeonReward> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PDungeonReward child = new PDungeonReward();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
