using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// A mail of a box (12_1): its id, which the take (12_4) and delete (12_3) requests send, and
/// what its row shows: the title and whether it still has items to take.
/// Wire order: id, title, hasAttach.
/// </summary>
[Serializable]
public class PMailBasicInfo : BaseProto
{
	public uint id;
	public string title = string.Empty;
	public bool hasAttach;

	public void read(MemoryStream msdata)
	{
		id = proto_util.readUInt(msdata);
		title = proto_util.readString(msdata);
		hasAttach = proto_util.readBool(msdata);
	}

	public static void readLoop(MemoryStream msdata, List<PMailBasicInfo> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PMailBasicInfo child = new PMailBasicInfo();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
