using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// One resource recovery entry: its SysFindBackVo id, how many times can be recovered, the diamond, bound diamond and gold prices, whether it was recovered, and the reward. Wire order: id, count, diam, diamBind, gold, isFind, reward.
/// </summary>
[Serializable]
public class PRewardFind : BaseProto
{
	public byte id;
	public uint count;
	public uint diam;
	public uint diamBind;
	public uint gold;
	public bool isFind;
	public List<PGoodsSimple> reward = new List<PGoodsSimple>();

	public void read(MemoryStream msdata)
	{
		id = proto_util.readUByte(msdata);
		count = proto_util.readUInt(msdata);
		diam = proto_util.readUInt(msdata);
		diamBind = proto_util.readUInt(msdata);
		gold = proto_util.readUInt(msdata);
		isFind = proto_util.readBool(msdata);
		PGoodsSimple.readLoop(msdata, reward);
	}

	public static void readLoop(MemoryStream msdata, List<PRewardFind> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PRewardFind child = new PRewardFind();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
