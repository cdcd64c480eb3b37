using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// A tier of a storm-day target: its index, the progress it needs and its goods.
/// Wire order: index, value, reward.
/// </summary>
[Serializable]
public class PStormDayIndex : BaseProto
{
	public byte index;
	public uint value;
	public List<PGoodsSimple> reward = new List<PGoodsSimple>();

	public void read(MemoryStream msdata)
	{
		index = proto_util.readUByte(msdata);
		value = proto_util.readUInt(msdata);
		PGoodsSimple.readLoop(msdata, reward);
	}

	public static void readLoop(MemoryStream msdata, List<PStormDayIndex> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PStormDayIndex child = new PStormDayIndex();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
