/*
 * Decodes one ranking row in the order section, rank, name, servId, data, and a counted list of
 * rows through readLoop.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>One row of the brave duel's ranking: its section, place, name, server and wins.</summary>
[Serializable]
public class PBraveDuelRank : BaseProto
{
	public byte section;
	public ushort rank;
	public string name;
	public ushort servId;
	public uint data;

	public void read(MemoryStream msdata)
	{
		section = proto_util.readUByte(msdata);
		rank = proto_util.readUShort(msdata);
		name = proto_util.readString(msdata);
		servId = proto_util.readUShort(msdata);
		data = proto_util.readUInt(msdata);
	}

	/// <summary>
	/// Appends rather than replaces, so rows from an earlier call stay in p. A count of 0 or less
	/// reads no rows.
	/// </summary>
	public static void readLoop(MemoryStream msdata, List<PBraveDuelRank> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PBraveDuelRank child = new PBraveDuelRank();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
