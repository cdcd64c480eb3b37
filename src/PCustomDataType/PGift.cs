using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// A reward goods of a draw: goods id, count, bound or not, kind (2: a trump) with the trump's id and star.
/// Wire order: id, num, bind, type, trumpId, star.
/// </summary>
[Serializable]
public class PGift : BaseProto
{
	public uint id;
	public uint num;
	public byte bind;
	public byte type;
	public uint trumpId;
	public byte star;

	public void read(MemoryStream msdata)
	{
		id = proto_util.readUInt(msdata);
		num = proto_util.readUInt(msdata);
		bind = proto_util.readUByte(msdata);
		type = proto_util.readUByte(msdata);
		trumpId = proto_util.readUInt(msdata);
		star = proto_util.readUByte(msdata);
	}

	public static void readLoop(MemoryStream msdata, List<PGift> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PGift child = new PGift();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
