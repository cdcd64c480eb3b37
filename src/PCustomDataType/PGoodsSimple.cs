/*
 * Encodes and decodes an item stack as id, count and bind, alone or as a counted list; read and
 * write use the same order and widths.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// An item id, how many, and whether it is bound.
/// Wire order: id, count, bind.
/// </summary>
[Serializable]
public class PGoodsSimple : BaseProto
{
	public uint id;
	public uint count;
	public byte bind;

	public void read(MemoryStream msdata)
	{
		id = proto_util.readUInt(msdata);
		count = proto_util.readUInt(msdata);
		bind = proto_util.readUByte(msdata);
	}

	public void write(MemoryStream msdata)
	{
		proto_util.writeUInt(msdata, id);
		proto_util.writeUInt(msdata, count);
		proto_util.writeUByte(msdata, bind);
	}

	public static void readLoop(MemoryStream msdata, List<PGoodsSimple> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PGoodsSimple child = new PGoodsSimple();
			child.read(msdata);
			p.Add(child);
		}
	}

	/// <summary>
	/// Writes Count as a short followed by each item, the layout readLoop expects. For example, two
	/// stacks give a count of 2 and then two id, count, bind triples.
	/// </summary>
	public static void writeLoop(MemoryStream msdata, List<PGoodsSimple> p)
	{
		proto_util.writeShort(msdata, (short)p.Count);
		foreach (PGoodsSimple child in p)
		{
			child.write(msdata);
		}
	}
}
}
