using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// A star war task: its row, how far it is (num of max) and its state (0 doing, 1 done, 2 rewarded).
/// Wire order: taskId, num, max, state.
/// </summary>
[Serializable]
public class PStarWarTask : BaseProto
{
	public uint taskId;
	public int num;
	public int max;
	public byte state;

	public void read(MemoryStream msdata)
	{
		taskId = proto_util.readUInt(msdata);
		num = proto_util.readInt(msdata);
		max = proto_util.readInt(msdata);
		state = proto_util.readUByte(msdata);
	}

	public static void readLoop(MemoryStream msdata, List<PStarWarTask> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PStarWarTask child = new PStarWarTask();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
