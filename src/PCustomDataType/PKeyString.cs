using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// A key and its text (a server setting, a guild id and name, and so on).
/// Wire order: key, val.
/// </summary>
[Serializable]
public class PKeyString : BaseProto
{
	public uint key;
	public string val;

	public PKeyString()
	{
		val = string.Empty;
	}

	public void read(MemoryStream msdata)
	{
		key = proto_util.readUInt(msdata);
		val = proto_util.readString(msdata);
	}

	public static void readLoop(MemoryStream msdata, List<PKeyString> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PKeyString child = new PKeyString();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
