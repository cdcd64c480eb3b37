using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// One resource a resource draw needs: its goods id and how many the player has. Wire order: id, num.
/// </summary>
[Serializable]
public class PResourceRobItem : BaseProto
{
	public uint id;
	public uint num;

	public void read(MemoryStream msdata)
	{
		id = proto_util.readUInt(msdata);
		num = proto_util.readUInt(msdata);
	}

	public static void readLoop(MemoryStream msdata, List<PResourceRobItem> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PResourceRobItem child = new PResourceRobItem();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
