using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// A daily dungeon map and the best grade reached on it. Wire order: mapid, grade.
/// </summary>
[Serializable]
public class PDungeonDailyInfo : BaseProto
{
	public uint mapid;
	public byte grade;

	public void read(MemoryStream msdata)
	{
		mapid = proto_util.readUInt(msdata);
		grade = proto_util.readUByte(msdata);
	}

	public static void readLoop(MemoryStream msdata, List<PDungeonDailyInfo> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PDungeonDailyInfo child = new PDungeonDailyInfo();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
