/*
 * Converts a mark id and level to and from a stream, singly or as a counted list. PEquipPos uses
 * the list forms for its marks.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// A mark on an equipment slot and its level.
/// Wire order: markId, lvl.
/// </summary>
[Serializable]
public class PMarks : BaseProto
{
	public uint markId;
	public byte lvl;

	public void read(MemoryStream msdata)
	{
		markId = proto_util.readUInt(msdata);
		lvl = proto_util.readUByte(msdata);
	}

	public void write(MemoryStream msdata)
	{
		proto_util.writeUInt(msdata, markId);
		proto_util.writeUByte(msdata, lvl);
	}

	public static void readLoop(MemoryStream msdata, List<PMarks> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PMarks child = new PMarks();
			child.read(msdata);
			p.Add(child);
		}
	}

	/// <summary>
	/// The count is written as a short before the items, matching readLoop. A list must stay within
	/// 32767 marks to read back with the same count.
	/// </summary>
	public static void writeLoop(MemoryStream msdata, List<PMarks> p)
	{
		proto_util.writeShort(msdata, (short)p.Count);
		foreach (PMarks child in p)
		{
			child.write(msdata);
		}
	}
}
}
