using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// A piece of a rumour's text (10_7, 10_57); the pieces in order make the chat line.
/// </summary>
[Serializable]
public class PRumor : BaseProto
{
	public string text = string.Empty;

	public void read(MemoryStream msdata)
	{
		text = proto_util.readString(msdata);
	}

	public static void readLoop(MemoryStream msdata, List<PRumor> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PRumor child = new PRumor();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
