using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// One resource tower: its domain id, level and experience, state (ResourceState), seconds left on the work, and its star choices. Wire order: resId, lvl, exp, state, restTime, starList.
/// </summary>
[Serializable]
public class PResource : BaseProto
{
	public byte resId;
	public uint lvl;
	public uint exp;
	public byte state;
	public uint restTime;
	public List<PResourceStar> starList = new List<PResourceStar>();

	public void read(MemoryStream msdata)
	{
		resId = proto_util.readUByte(msdata);
		lvl = proto_util.readUInt(msdata);
		exp = proto_util.readUInt(msdata);
		state = proto_util.readUByte(msdata);
		restTime = proto_util.readUInt(msdata);
		PResourceStar.readLoop(msdata, starList);
	}

	public static void readLoop(MemoryStream msdata, List<PResource> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PResource child = new PResource();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
