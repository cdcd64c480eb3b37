using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// A card of the fortune board: its position (0 while closed), the goods and count under it.
/// Wire order: pos, goodsId, num.
/// </summary>
[Serializable]
public class PDivineItem : BaseProto
{
	public byte pos;
	public uint goodsId;
	public uint num;

	public void read(MemoryStream msdata)
	{
		pos = proto_util.readUByte(msdata);
		goodsId = proto_util.readUInt(msdata);
		num = proto_util.readUInt(msdata);
	}

	public static void readLoop(MemoryStream msdata, List<PDivineItem> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PDivineItem child = new PDivineItem();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
