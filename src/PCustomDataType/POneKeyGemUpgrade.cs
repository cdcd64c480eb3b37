using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// One gem upgrade of a one-key request: the gems (id and count) it uses.
/// Wire order: gems.
/// </summary>
[Serializable]
public class POneKeyGemUpgrade : BaseProto
{
	public List<PKeyValue> gems;

	public POneKeyGemUpgrade()
	{
		gems = new List<PKeyValue>();
	}

	public void read(MemoryStream msdata)
	{
		PKeyValue.readLoop(msdata, gems);
	}

	public void write(MemoryStream msdata)
	{
		PKeyValue.writeLoop(msdata, gems);
	}

	public static void readLoop(MemoryStream msdata, List<POneKeyGemUpgrade> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			POneKeyGemUpgrade child = new POneKeyGemUpgrade();
			child.read(msdata);
			p.Add(child);
		}
	}

	public static void writeLoop(MemoryStream msdata, List<POneKeyGemUpgrade> p)
	{
		proto_util.writeShort(msdata, (short)p.Count);
		foreach (POneKeyGemUpgrade child in p)
		{
			child.write(msdata);
		}
	}
}
}
