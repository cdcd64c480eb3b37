using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// A contended boss map: its map, the people in it and when the boss comes back. Wire order: mapId,
/// num, refreshTime.
/// </summary>
[Serializable]
public class PBossContend : BaseProto
{
	public uint mapId;
	public ushort num;
	public uint refreshTime;

	public void read(MemoryStream msdata)
	{
		mapId = proto_util.readUInt(msdata);
		num = proto_util.readUShort(msdata);
		refreshTime = proto_util.readUInt(msdata);
	}

	public static void readLoop(MemoryStream msdata, List<PBossContend> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PBossContend child = new PBossContend();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
