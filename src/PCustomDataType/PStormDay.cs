using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// A storm-day target: its id, name, the panel kind it opens, its value (a percent times 100), the progress, the tiers and the tiers taken.
/// Wire order: id, name, type, value, n, endTime, indexList, rewardIndexList.
/// </summary>
[Serializable]
public class PStormDay : BaseProto
{
	public uint id;
	public string name = string.Empty;
	public byte type;
	public uint value;
	public uint n;
	public uint endTime;
	public List<PStormDayIndex> indexList = new List<PStormDayIndex>();
	public List<byte> rewardIndexList = new List<byte>();

	public void read(MemoryStream msdata)
	{
		id = proto_util.readUInt(msdata);
		name = proto_util.readString(msdata);
		type = proto_util.readUByte(msdata);
		value = proto_util.readUInt(msdata);
		n = proto_util.readUInt(msdata);
		endTime = proto_util.readUInt(msdata);
		PStormDayIndex.readLoop(msdata, indexList);
		proto_util.readLoopUByte(msdata, rewardIndexList);
	}

	public static void readLoop(MemoryStream msdata, List<PStormDay> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PStormDay child = new PStormDay();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
