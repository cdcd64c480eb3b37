using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// One cell of the guild slay element board, in board order: the element's config id
/// (SysGuildSlayElemVo). Wire order: id.
/// </summary>
[Serializable]
public class PGuildSlayElem : BaseProto
{
	public uint id;

	public void read(MemoryStream msdata)
	{
		id = proto_util.readUInt(msdata);
	}

	public static void readLoop(MemoryStream msdata, List<PGuildSlayElem> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PGuildSlayElem child = new PGuildSlayElem();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
