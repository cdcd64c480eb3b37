using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// A mark set into a companion's hole: the hole, the mark's config id and its level.
/// Wire order: pos, markId, lvl.
/// </summary>
[Serializable]
public class PTrumpMark : BaseProto
{
	public byte pos;
	public uint markId;
	public uint lvl;

	public void read(MemoryStream msdata)
	{
		pos = proto_util.readUByte(msdata);
		markId = proto_util.readUInt(msdata);
		lvl = proto_util.readUInt(msdata);
	}

	public static void readLoop(MemoryStream msdata, List<PTrumpMark> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PTrumpMark child = new PTrumpMark();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
