using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// A daily goal and its state.
/// Wire order: id, state.
/// </summary>
[Serializable]
public class PDailyGoal : BaseProto
{
	public byte id;
	public byte state;

	public void read(MemoryStream msdata)
	{
		id = proto_util.readUByte(msdata);
		state = proto_util.readUByte(msdata);
	}

	public static void readLoop(MemoryStream msdata, List<PDailyGoal> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PDailyGoal child = new PDailyGoal();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
