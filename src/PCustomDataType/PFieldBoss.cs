using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// A wild boss of a map: its row (SysWildBossVo), the map it is on and the instance (line) of the map.
/// Wire order: id, mapId, instance.
/// </summary>
[Serializable]
public class PFieldBoss : BaseProto
{
	public uint id;
	public uint mapId;
	public uint instance;

	public void read(MemoryStream msdata)
	{
		id = proto_util.readUInt(msdata);
		mapId = proto_util.readUInt(msdata);
		instance = proto_util.readUInt(msdata);
	}

	public static void readLoop(MemoryStream msdata, List<PFieldBoss> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PFieldBoss child = new PFieldBoss();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
