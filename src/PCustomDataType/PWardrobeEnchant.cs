using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// An enchantment on a look: the attribute, its value (hundredths of a percent when isPerc) and its colour grade.
/// Wire order: type, val, isPerc, color.
/// </summary>
[Serializable]
public class PWardrobeEnchant : BaseProto
{
	public byte type;
	public uint val;
	public bool isPerc;
	public byte color;

	public void read(MemoryStream msdata)
	{
		type = proto_util.readUByte(msdata);
		val = proto_util.readUInt(msdata);
		isPerc = proto_util.readBool(msdata);
		color = proto_util.readUByte(msdata);
	}

	public static void readLoop(MemoryStream msdata, List<PWardrobeEnchant> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PWardrobeEnchant child = new PWardrobeEnchant();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
