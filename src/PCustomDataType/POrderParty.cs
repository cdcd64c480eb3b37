using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// A wedding theme and the time it is booked for.
/// Wire order: theme, time.
/// </summary>
[Serializable]
public class POrderParty : BaseProto
{
	public byte theme;
	public uint time;

	public void read(MemoryStream msdata)
	{
		theme = proto_util.readUByte(msdata);
		time = proto_util.readUInt(msdata);
	}

	public static void readLoop(MemoryStream msdata, List<POrderParty> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			POrderParty child = new POrderParty();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
