using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// A zero-price gift: its id, state (0 not bought, 1 can take, 2 taken), the seconds left, the goods it gives now and the rebate it gives back.
/// Wire order: id, state, remianTime, zeroReward, returnReward.
/// </summary>
[Serializable]
public class PZeroGift : BaseProto
{
	public ushort id;
	public byte state;
	public uint remianTime;
	public List<PGoodsSimple> zeroReward = new List<PGoodsSimple>();
	public List<PGoodsSimple> returnReward = new List<PGoodsSimple>();

	public void read(MemoryStream msdata)
	{
		id = proto_util.readUShort(msdata);
		state = proto_util.readUByte(msdata);
		remianTime = proto_util.readUInt(msdata);
		PGoodsSimple.readLoop(msdata, zeroReward);
		PGoodsSimple.readLoop(msdata, returnReward);
	}

	public static void readLoop(MemoryStream msdata, List<PZeroGift> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PZeroGift child = new PZeroGift();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
