using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// A rank of the treasure draw ranking: the place, the role's name and the diamonds spent.
/// Wire order: pos, name, diam.
/// </summary>
[Serializable]
public class PDrawRank : BaseProto
{
	public byte pos;
	public string name = string.Empty;
	public uint diam;

	public void read(MemoryStream msdata)
	{
		pos = proto_util.readUByte(msdata);
		name = proto_util.readString(msdata);
		diam = proto_util.readUInt(msdata);
	}

	public static void readLoop(MemoryStream msdata, List<PDrawRank> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PDrawRank child = new PDrawRank();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
