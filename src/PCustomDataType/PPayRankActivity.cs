using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// A pay ranking: kind, text, when it runs, the diamonds this player paid and the ranks.
/// Wire order: type, desc, startTime, endTime, myDiam, list.
/// </summary>
[Serializable]
public class PPayRankActivity : BaseProto
{
	public byte type;
	public string desc = string.Empty;
	public uint startTime;
	public uint endTime;
	public uint myDiam;
	public List<PPayRankRole> list = new List<PPayRankRole>();

	public void read(MemoryStream msdata)
	{
		type = proto_util.readUByte(msdata);
		desc = proto_util.readString(msdata);
		startTime = proto_util.readUInt(msdata);
		endTime = proto_util.readUInt(msdata);
		myDiam = proto_util.readUInt(msdata);
		PPayRankRole.readLoop(msdata, list);
	}

	public static void readLoop(MemoryStream msdata, List<PPayRankActivity> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PPayRankActivity child = new PPayRankActivity();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
