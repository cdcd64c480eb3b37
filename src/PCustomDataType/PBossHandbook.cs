using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// A boss of the boss handbook: its row, the level of its card and the cards gathered. Wire order: id,
/// lvl, num.
/// </summary>
[Serializable]
public class PBossHandbook : BaseProto
{
	public uint id;
	public uint lvl;
	public uint num;

	public void read(MemoryStream msdata)
	{
		id = proto_util.readUInt(msdata);
		lvl = proto_util.readUInt(msdata);
		num = proto_util.readUInt(msdata);
	}

	public static void readLoop(MemoryStream msdata, List<PBossHandbook> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PBossHandbook child = new PBossHandbook();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
