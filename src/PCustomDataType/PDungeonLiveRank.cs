using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// A place on the survival dungeon rank: the place, the name and the seconds survived. Wire order: pos,
/// name, record.
/// </summary>
[Serializable]
public class PDungeonLiveRank : BaseProto
{
	public ushort pos;
	public string name;
	public uint record;

	public void read(MemoryStream msdata)
	{
		pos = proto_util.readUShort(msdata);
		name = proto_util.readString(msdata);
		record = proto_util.readUInt(msdata);
	}

	public static void readLoop(MemoryStream msdata, List<PDungeonLiveRank> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PDungeonLiveRank child = new PDungeonLiveRank();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
