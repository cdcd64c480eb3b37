using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// A target of a team task: its id, how many are done (n) of sum.
/// Wire order: id, n, sum.
/// </summary>
[Serializable]
public class PTeamTaskTrack : BaseProto
{
	public uint id;
	public uint n;
	public uint sum;

	public void read(MemoryStream msdata)
	{
		id = proto_util.readUInt(msdata);
		n = proto_util.readUInt(msdata);
		sum = proto_util.readUInt(msdata);
	}

	public static void readLoop(MemoryStream msdata, List<PTeamTaskTrack> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PTeamTaskTrack child = new PTeamTaskTrack();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
