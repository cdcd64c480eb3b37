using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// A group-buy reward: its id, kind, the buyer count it needs, the total pay it needs, the buyers so far, what this player paid, state (0 not reached, 1 can take, 2 taken), when it ends, and its goods (key: goods id, val: count).
/// Wire order: id, type, totalCnt, totalPaysum, cnt, paysum, status, restTime, rewards.
/// </summary>
[Serializable]
public class PGroupon : BaseProto
{
	public uint id;
	public byte type;
	public uint totalCnt;
	public uint totalPaysum;
	public uint cnt;
	public uint paysum;
	public byte status;
	public uint restTime;
	public List<PKeyValue> rewards = new List<PKeyValue>();

	public void read(MemoryStream msdata)
	{
		id = proto_util.readUInt(msdata);
		type = proto_util.readUByte(msdata);
		totalCnt = proto_util.readUInt(msdata);
		totalPaysum = proto_util.readUInt(msdata);
		cnt = proto_util.readUInt(msdata);
		paysum = proto_util.readUInt(msdata);
		status = proto_util.readUByte(msdata);
		restTime = proto_util.readUInt(msdata);
		PKeyValue.readLoop(msdata, rewards);
	}

	public static void readLoop(MemoryStream msdata, List<PGroupon> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PGroupon child = new PGroupon();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
