using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// A bounty task offered. No user reads a field of it yet, so it carries no bytes; a list of it
/// is the count alone.
/// </summary>
[Serializable]
public class PRecruit : BaseProto
{
	public void read(MemoryStream msdata)
	{
	}

	public static void readLoop(MemoryStream msdata, List<PRecruit> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PRecruit child = new PRecruit();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
