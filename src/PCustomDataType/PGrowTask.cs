using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// One growth goal: its id, state (EGoalState) and progress. Wire order: id, state, count.
/// </summary>
[Serializable]
public class PGrowTask : BaseProto
{
	public uint id;
	public byte state;
	public uint count;

	public void read(MemoryStream msdata)
	{
		id = proto_util.readUInt(msdata);
		state = proto_util.readUByte(msdata);
		count = proto_util.readUInt(msdata);
	}

	public static void readLoop(MemoryStream msdata, List<PGrowTask> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PGrowTask child = new PGrowTask();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
