using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// A guild's row in the guild slay ranking: rank, guild name and damage.
/// Wire order: rank, guildName, damage.
/// </summary>
[Serializable]
public class PGuildSlayRank : BaseProto
{
	public ushort rank;
	public string guildName;
	public ulong damage;

	public PGuildSlayRank()
	{
		guildName = string.Empty;
	}

	public void read(MemoryStream msdata)
	{
		rank = proto_util.readUShort(msdata);
		guildName = proto_util.readString(msdata);
		damage = proto_util.readULong(msdata);
	}

	public static void readLoop(MemoryStream msdata, List<PGuildSlayRank> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PGuildSlayRank child = new PGuildSlayRank();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
