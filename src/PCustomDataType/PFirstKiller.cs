using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// One of the team that first cleared a team copy: the name, job, level and fighting power. Wire order:
/// name, job, lvl, fight, then the role id (the challenge-god hall opens the clearer's info by it).
/// </summary>
[Serializable]
public class PFirstKiller : BaseProto
{
	public string name;
	public byte job;
	public ushort lvl;
	public uint fight;
	public ulong id;

	public void read(MemoryStream msdata)
	{
		name = proto_util.readString(msdata);
		job = proto_util.readUByte(msdata);
		lvl = proto_util.readUShort(msdata);
		fight = proto_util.readUInt(msdata);
		id = proto_util.readULong(msdata);
	}

	public static void readLoop(MemoryStream msdata, List<PFirstKiller> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PFirstKiller child = new PFirstKiller();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
