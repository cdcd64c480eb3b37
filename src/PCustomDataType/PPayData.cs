using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// A tier of a pay activity: its index, the value it needs, how often it can be and was taken, its state and goods.
/// Wire order: index, value, limitTimes, times, state, reward.
/// </summary>
[Serializable]
public class PPayData : BaseProto
{
	public byte index;
	public uint value;
	public uint limitTimes;
	public uint times;
	public byte state;
	public List<PGoodsSimple> reward = new List<PGoodsSimple>();

	public void read(MemoryStream msdata)
	{
		index = proto_util.readUByte(msdata);
		value = proto_util.readUInt(msdata);
		limitTimes = proto_util.readUInt(msdata);
		times = proto_util.readUInt(msdata);
		state = proto_util.readUByte(msdata);
		PGoodsSimple.readLoop(msdata, reward);
	}

	public static void readLoop(MemoryStream msdata, List<PPayData> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PPayData child = new PPayData();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
