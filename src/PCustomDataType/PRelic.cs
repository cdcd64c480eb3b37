/*
 * Decodes a relic's state from a stream in wire order, and a counted list of relics through
 * readLoop.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// A relic and its growth.
/// Wire order: relicId, lvl, star, exp, bless, modelId, state, wearLvl.
/// </summary>
[Serializable]
public class PRelic : BaseProto
{
	public uint relicId;
	public byte lvl;
	public byte star;
	public uint exp;
	public uint bless;
	public uint modelId;
	public byte state;
	public byte wearLvl;

	/// <summary>
	/// Byte fields (lvl and star, then state and wearLvl) are mixed with uint fields. Every width
	/// must match the sender or all later fields shift.
	/// </summary>
	public void read(MemoryStream msdata)
	{
		relicId = proto_util.readUInt(msdata);
		lvl = proto_util.readUByte(msdata);
		star = proto_util.readUByte(msdata);
		exp = proto_util.readUInt(msdata);
		bless = proto_util.readUInt(msdata);
		modelId = proto_util.readUInt(msdata);
		state = proto_util.readUByte(msdata);
		wearLvl = proto_util.readUByte(msdata);
	}

	public static void readLoop(MemoryStream msdata, List<PRelic> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PRelic child = new PRelic();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
