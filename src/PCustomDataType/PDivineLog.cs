using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// A line of the fortune log: who drew what goods and how many.
/// Wire order: roleName, goodsId, num.
/// </summary>
[Serializable]
public class PDivineLog : BaseProto
{
	public string roleName = string.Empty;
	public uint goodsId;
	public uint num;

	public void read(MemoryStream msdata)
	{
		roleName = proto_util.readString(msdata);
		goodsId = proto_util.readUInt(msdata);
		num = proto_util.readUInt(msdata);
	}

	public static void readLoop(MemoryStream msdata, List<PDivineLog> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PDivineLog child = new PDivineLog();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
