using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// A roulette win: who, which item, the multiplier (in ten-thousandths) and how many.
/// Wire order: roleName, goodsId, multi, num.
/// </summary>
[Serializable]
public class PGoldRouletteLog : BaseProto
{
	public string roleName;
	public uint goodsId;
	public uint multi;
	public uint num;

	public PGoldRouletteLog()
	{
		roleName = string.Empty;
	}

	public void read(MemoryStream msdata)
	{
		roleName = proto_util.readString(msdata);
		goodsId = proto_util.readUInt(msdata);
		multi = proto_util.readUInt(msdata);
		num = proto_util.readUInt(msdata);
	}

	public static void readLoop(MemoryStream msdata, List<PGoldRouletteLog> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PGoldRouletteLog child = new PGoldRouletteLog();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
