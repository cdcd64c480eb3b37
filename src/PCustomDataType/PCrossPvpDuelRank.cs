/*
 * Decodes a cross-server ranking row in the order rank, roleId, name, score, serverId; readLoop
 * decodes a list of them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>One row of the cross-server duel ranking.</summary>
[Serializable]
public class PCrossPvpDuelRank : BaseProto
{
	public uint rank;
	public ulong roleId;
	public string name;
	public uint score;
	public ushort serverId;

	/// <summary>
	/// Each call consumes exactly one row, which readLoop relies on to stay aligned with the next
	/// row.
	/// </summary>
	public void read(MemoryStream msdata)
	{
		rank = proto_util.readUInt(msdata);
		roleId = proto_util.readULong(msdata);
		name = proto_util.readString(msdata);
		score = proto_util.readUInt(msdata);
		serverId = proto_util.readUShort(msdata);
	}

	public static void readLoop(MemoryStream msdata, List<PCrossPvpDuelRank> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PCrossPvpDuelRank child = new PCrossPvpDuelRank();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
