/*
 * Decodes a qualifying row in the order rank, roldId, name, vip, phase, score; readLoop appends a
 * counted list of rows to the caller's list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>One row of the tournament's qualifying ranking.</summary>
[Serializable]
public class PKwQualifyRank : BaseProto
{
	public ushort rank;
	public ulong roldId;
	public string name;
	public byte vip;
	public byte phase;
	public uint score;

	/// <summary>
	/// vip and phase are single bytes between name and score. They must stay in this place for
	/// score to read correctly.
	/// </summary>
	public void read(MemoryStream msdata)
	{
		rank = proto_util.readUShort(msdata);
		roldId = proto_util.readULong(msdata);
		name = proto_util.readString(msdata);
		vip = proto_util.readUByte(msdata);
		phase = proto_util.readUByte(msdata);
		score = proto_util.readUInt(msdata);
	}

	public static void readLoop(MemoryStream msdata, List<PKwQualifyRank> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PKwQualifyRank child = new PKwQualifyRank();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
