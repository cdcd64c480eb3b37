using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// One star reward choice of a resource tower: its work type and star. Wire order: type, star.
/// </summary>
[Serializable]
public class PResourceStar : BaseProto
{
	public byte type;
	public byte star;

	public void read(MemoryStream msdata)
	{
		type = proto_util.readUByte(msdata);
		star = proto_util.readUByte(msdata);
	}

	public static void readLoop(MemoryStream msdata, List<PResourceStar> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PResourceStar child = new PResourceStar();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
