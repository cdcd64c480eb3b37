using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// A copy the player has reached: its map, the stars of its best pass (0 not passed), and today's
/// entries and resets. Wire order: mapid, grade, enterCount, resetCount.
/// </summary>
[Serializable]
public class PDungeonMapInfo : BaseProto
{
	public uint mapid;
	public byte grade;
	public byte enterCount;
	public byte resetCount;

	public void read(MemoryStream msdata)
	{
		mapid = proto_util.readUInt(msdata);
		grade = proto_util.readUByte(msdata);
		enterCount = proto_util.readUByte(msdata);
		resetCount = proto_util.readUByte(msdata);
	}

	public static void readLoop(MemoryStream msdata, List<PDungeonMapInfo> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PDungeonMapInfo child = new PDungeonMapInfo();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
