/*
 * Decodes a duel ranking row in the order roleId, name, winTimes, score, and a counted list of
 * rows.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>One row of the duel ranking: the role, its wins and its score.</summary>
[Serializable]
public class PPvpDuelRank : BaseProto
{
	public ulong roleId;
	public string name;
	public uint winTimes;
	public uint score;

	public void read(MemoryStream msdata)
	{
		roleId = proto_util.readULong(msdata);
		name = proto_util.readString(msdata);
		winTimes = proto_util.readUInt(msdata);
		score = proto_util.readUInt(msdata);
	}

	/// <summary>
	/// Appends the rows to p after a signed 16-bit count. A zero or negative count leaves p as it
	/// was.
	/// </summary>
	public static void readLoop(MemoryStream msdata, List<PPvpDuelRank> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PPvpDuelRank child = new PPvpDuelRank();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
