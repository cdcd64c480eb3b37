using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// How another role's pet looks and how strong it is.
/// Wire order: trumpId, level, evolution, quality, fightPoint.
/// </summary>
[Serializable]
public class PTrumpSnapshot : BaseProto
{
	public uint trumpId;
	public ushort level;
	public byte evolution;
	public ushort quality;
	public ulong fightPoint;

	public void read(MemoryStream msdata)
	{
		trumpId = proto_util.readUInt(msdata);
		level = proto_util.readUShort(msdata);
		evolution = proto_util.readUByte(msdata);
		quality = proto_util.readUShort(msdata);
		fightPoint = proto_util.readULong(msdata);
	}

	public static void readLoop(MemoryStream msdata, List<PTrumpSnapshot> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PTrumpSnapshot child = new PTrumpSnapshot();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
