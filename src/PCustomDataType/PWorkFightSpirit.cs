using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// The fight spirit a role has called out: which one and the skills it gives.
/// Wire order: fsId, skills.
/// </summary>
[Serializable]
public class PWorkFightSpirit : BaseProto
{
	public uint fsId;
	public List<uint> skills = new List<uint>();

	public void read(MemoryStream msdata)
	{
		fsId = proto_util.readUInt(msdata);
		proto_util.readLoopUInt(msdata, skills);
	}

	public static void readLoop(MemoryStream msdata, List<PWorkFightSpirit> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PWorkFightSpirit child = new PWorkFightSpirit();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
