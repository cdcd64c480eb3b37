using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// A companion or treasure in a saved lineup.
/// Wire order: id.
/// </summary>
[Serializable]
public class PActiveTrump : BaseProto
{
	public uint id;

	public void read(MemoryStream msdata)
	{
		id = proto_util.readUInt(msdata);
	}

	public static void readLoop(MemoryStream msdata, List<PActiveTrump> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PActiveTrump child = new PActiveTrump();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
