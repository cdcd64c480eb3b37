using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// A guild's row in the siege commit ranking: its place (0 when unplaced), name, commit count and score.
/// Wire order: pos, guildName, num, score.
/// </summary>
[Serializable]
public class PGuildSiegeCommitRank : BaseProto
{
	public ushort pos;
	public string guildName;
	public uint num;
	public uint score;

	public PGuildSiegeCommitRank()
	{
		guildName = string.Empty;
	}

	public void read(MemoryStream msdata)
	{
		pos = proto_util.readUShort(msdata);
		guildName = proto_util.readString(msdata);
		num = proto_util.readUInt(msdata);
		score = proto_util.readUInt(msdata);
	}

	public static void readLoop(MemoryStream msdata, List<PGuildSiegeCommitRank> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PGuildSiegeCommitRank child = new PGuildSiegeCommitRank();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
