using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// A member's row in the guild slay personal ranking: rank, name, guild position and damage.
/// Wire order: rank, name, guildPos, damage.
/// </summary>
[Serializable]
public class PGuildSlayPersonalRank : BaseProto
{
	public ushort rank;
	public string name;
	public byte guildPos;
	public ulong damage;

	public PGuildSlayPersonalRank()
	{
		name = string.Empty;
	}

	public void read(MemoryStream msdata)
	{
		rank = proto_util.readUShort(msdata);
		name = proto_util.readString(msdata);
		guildPos = proto_util.readUByte(msdata);
		damage = proto_util.readULong(msdata);
	}

	public static void readLoop(MemoryStream msdata, List<PGuildSlayPersonalRank> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PGuildSlayPersonalRank child = new PGuildSlayPersonalRank();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
