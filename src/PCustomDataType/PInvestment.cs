using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// An investment plan entry: its plan id, progress and state (2 done).
/// Wire order: id, n, state.
/// </summary>
[Serializable]
public class PInvestment : BaseProto
{
	public ushort id;
	public ushort n;
	public byte state;

	public void read(MemoryStream msdata)
	{
		id = proto_util.readUShort(msdata);
		n = proto_util.readUShort(msdata);
		state = proto_util.readUByte(msdata);
	}

	public static void readLoop(MemoryStream msdata, List<PInvestment> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PInvestment child = new PInvestment();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
