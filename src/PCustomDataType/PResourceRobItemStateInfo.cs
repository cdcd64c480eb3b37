using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// A resource of the resource fight: its trap row and how many are taken (cur) of how many (sum). Wire
/// order: id, cur, sum.
/// </summary>
[Serializable]
public class PResourceRobItemStateInfo : BaseProto
{
	public uint id;
	public uint cur;
	public uint sum;

	public void read(MemoryStream msdata)
	{
		id = proto_util.readUInt(msdata);
		cur = proto_util.readUInt(msdata);
		sum = proto_util.readUInt(msdata);
	}

	public static void readLoop(MemoryStream msdata, List<PResourceRobItemStateInfo> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PResourceRobItemStateInfo child = new PResourceRobItemStateInfo();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
