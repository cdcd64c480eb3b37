/*
 * Decodes a finals ranking row in the order rank, roleId, name, serverId, score, kill; readLoop
 * appends a counted list of rows.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>One row of the tournament's finals ranking.</summary>
[Serializable]
public class PKwFinalRank : BaseProto
{
	public ushort rank;
	public ulong roleId;
	public string name;
	public ushort serverId;
	public uint score;
	public uint kill;

	public void read(MemoryStream msdata)
	{
		rank = proto_util.readUShort(msdata);
		roleId = proto_util.readULong(msdata);
		name = proto_util.readString(msdata);
		serverId = proto_util.readUShort(msdata);
		score = proto_util.readUInt(msdata);
		kill = proto_util.readUInt(msdata);
	}

	/// <summary>
	/// Rows are appended to p, which is never cleared here, and a count below 1 reads nothing.
	/// </summary>
	public static void readLoop(MemoryStream msdata, List<PKwFinalRank> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PKwFinalRank child = new PKwFinalRank();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
