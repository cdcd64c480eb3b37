using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// A notice of the notice box (12_9, 10_54): its id, which asks for its text (12_10), and its title.
/// Wire order: id, title.
/// </summary>
[Serializable]
public class PMailNotice : BaseProto
{
	public uint id;
	public string title = string.Empty;

	public void read(MemoryStream msdata)
	{
		id = proto_util.readUInt(msdata);
		title = proto_util.readString(msdata);
	}

	public static void readLoop(MemoryStream msdata, List<PMailNotice> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PMailNotice child = new PMailNotice();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
