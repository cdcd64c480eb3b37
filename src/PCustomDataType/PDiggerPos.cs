using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// A dig site for a treasure map goods: the goods, the map and the point. Wire order: goods, mapId, x, y.
/// </summary>
[Serializable]
public class PDiggerPos : BaseProto
{
	public uint goods;
	public uint mapId;
	public ushort x;
	public ushort y;

	public void read(MemoryStream msdata)
	{
		goods = proto_util.readUInt(msdata);
		mapId = proto_util.readUInt(msdata);
		x = proto_util.readUShort(msdata);
		y = proto_util.readUShort(msdata);
	}

	public static void readLoop(MemoryStream msdata, List<PDiggerPos> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PDiggerPos child = new PDiggerPos();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
