using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// One step of a task's progress: how far it is (n) of how much it needs (sum).
/// Wire order: n, sum.
/// </summary>
[Serializable]
public class PTaskTrack : BaseProto
{
	public uint n;
	public uint sum;

	public void read(MemoryStream msdata)
	{
		n = proto_util.readUInt(msdata);
		sum = proto_util.readUInt(msdata);
	}

	public static void readLoop(MemoryStream msdata, List<PTaskTrack> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PTaskTrack child = new PTaskTrack();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
