using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// One team in the team list: its id, the leader's name, level and job, and the member count and limit. Wire order: id, name, lvl, job, memberNum, memberSum.
/// </summary>
[Serializable]
public class PTeamSnapshot : BaseProto
{
	public uint id;
	public string name = string.Empty;
	public ushort lvl;
	public byte job;
	public byte memberNum;
	public byte memberSum;

	public void read(MemoryStream msdata)
	{
		id = proto_util.readUInt(msdata);
		name = proto_util.readString(msdata);
		lvl = proto_util.readUShort(msdata);
		job = proto_util.readUByte(msdata);
		memberNum = proto_util.readUByte(msdata);
		memberSum = proto_util.readUByte(msdata);
	}

	public static void readLoop(MemoryStream msdata, List<PTeamSnapshot> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PTeamSnapshot child = new PTeamSnapshot();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
