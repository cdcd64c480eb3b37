using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// A wild boss's state: its row, the monster that stands for it on the map and the seconds until it
/// comes back (0 alive). Wire order: id, monId, refreshTime.
/// </summary>
[Serializable]
public class PFieldBossState : BaseProto
{
	public uint id;
	public uint monId;
	public uint refreshTime;

	public void read(MemoryStream msdata)
	{
		id = proto_util.readUInt(msdata);
		monId = proto_util.readUInt(msdata);
		refreshTime = proto_util.readUInt(msdata);
	}

	public static void readLoop(MemoryStream msdata, List<PFieldBossState> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PFieldBossState child = new PFieldBossState();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
