using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// The hundred-diamond gift: its id, price, three lines of words, state (1 bought), when it ends and its goods.
/// Wire order: id, price, words1, words2, words3, state, endTime, reward.
/// </summary>
[Serializable]
public class PHundredGift : BaseProto
{
	public uint id;
	public uint price;
	public string words1 = string.Empty;
	public string words2 = string.Empty;
	public string words3 = string.Empty;
	public byte state;
	public uint endTime;
	public List<PGoodsSimple> reward = new List<PGoodsSimple>();

	public void read(MemoryStream msdata)
	{
		id = proto_util.readUInt(msdata);
		price = proto_util.readUInt(msdata);
		words1 = proto_util.readString(msdata);
		words2 = proto_util.readString(msdata);
		words3 = proto_util.readString(msdata);
		state = proto_util.readUByte(msdata);
		endTime = proto_util.readUInt(msdata);
		PGoodsSimple.readLoop(msdata, reward);
	}

	public static void readLoop(MemoryStream msdata, List<PHundredGift> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PHundredGift child = new PHundredGift();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
