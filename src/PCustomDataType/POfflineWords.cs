using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// No user reads a field of it yet, so it carries no bytes; a list of it is the count alone.
/// </summary>
[Serializable]
public class POfflineWords : BaseProto
{
	public void read(MemoryStream msdata)
	{
	}

	public static void readLoop(MemoryStream msdata, List<POfflineWords> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			POfflineWords child = new POfflineWords();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
