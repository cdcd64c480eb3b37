using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// A daily reward of the seven-day event: its day, the progress and target, its state (2 taken).
/// Wire order: day, n, max, state.
/// </summary>
[Serializable]
public class PSevenDayDailyReward : BaseProto
{
	public byte day;
	public uint n;
	public uint max;
	public byte state;

	public void read(MemoryStream msdata)
	{
		day = proto_util.readUByte(msdata);
		n = proto_util.readUInt(msdata);
		max = proto_util.readUInt(msdata);
		state = proto_util.readUByte(msdata);
	}

	public static void readLoop(MemoryStream msdata, List<PSevenDayDailyReward> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PSevenDayDailyReward child = new PSevenDayDailyReward();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
