using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// A point of a path on the map grid.
/// Wire order: x, y.
/// </summary>
[Serializable]
public class PPath : BaseProto
{
	public ushort x;
	public ushort y;

	public void read(MemoryStream msdata)
	{
		x = proto_util.readUShort(msdata);
		y = proto_util.readUShort(msdata);
	}

	public static void readLoop(MemoryStream msdata, List<PPath> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PPath child = new PPath();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
