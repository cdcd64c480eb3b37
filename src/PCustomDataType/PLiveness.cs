using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// Progress of one activity: times done, points and reward state.
/// Wire order: id, count, value, rewardState.
/// </summary>
[Serializable]
public class PLiveness : BaseProto
{
	public uint id;
	public ushort count;
	public int value;
	public byte rewardState;

	public void read(MemoryStream msdata)
	{
		id = proto_util.readUInt(msdata);
		count = proto_util.readUShort(msdata);
		value = proto_util.readInt(msdata);
		rewardState = proto_util.readUByte(msdata);
	}

	public static void readLoop(MemoryStream msdata, List<PLiveness> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PLiveness child = new PLiveness();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
