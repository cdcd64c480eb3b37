/*
 * Decodes guild siege messages from group 113, whose codes are 113*256 plus the class suffix, for
 * example 28928+2 = 28930. Each read pulls fixed fields through proto_util and lists through
 * PCustomDataType readLoop, in the order the sender writes them. Constructors set strings to
 * string.Empty and create lists so nothing is null before read.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Proto
{    
	public class GuildSiegeCommitRankMsg_113_2 : BaseProto
	{
		// string
		public string guildName;
		// byte
		public byte job;
		// string
		public string name;
		// ushort
		public ushort lvl;
		// byte
		public byte vip;
		// ushort
		public ushort pos;
		// uint
		public uint num;
		// uint
		public uint score;
		// PGuildSiegeCommitRank
		public List<PCustomDataType.PGuildSiegeCommitRank> list;

		/// <summary>
		/// Both strings and the list get non-null values here, so a message that is never read
		/// still has empty fields.
		/// </summary>
		public GuildSiegeCommitRankMsg_113_2()
		{
			guildName = string.Empty;
			name = string.Empty;
			list = new List<PCustomDataType.PGuildSiegeCommitRank>();
		}

		public static int getCode()
		{
			return 28930;
		}

		/// <summary>
		/// The reader's own entry comes first as eight fixed fields, and the list of other entries
		/// follows.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			guildName = proto_util.readString(msdata);
			job = proto_util.readUByte(msdata);
			name = proto_util.readString(msdata);
			lvl = proto_util.readUShort(msdata);
			vip = proto_util.readUByte(msdata);
			pos = proto_util.readUShort(msdata);
			num = proto_util.readUInt(msdata);
			score = proto_util.readUInt(msdata);

			// The list is read only after all eight fixed fields, filling the list made in the
			// constructor.
			PCustomDataType.PGuildSiegeCommitRank.readLoop(msdata, list);
		}
	}
    
	public class GuildSiegeCommitMsg_113_3 : BaseProto
	{
		// ushort
		public ushort code;

		public static int getCode()
		{
			return 28931;
		}

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
		}
	}
    
	public class GuildSiegeMapInfoMsg_113_6 : BaseProto
	{
		// string
		public string guildName;
		// PKeyString
		public List<PCustomDataType.PKeyString> rankList;
		// uint
		public uint hp;
		// uint
		public uint hpFull;

		public GuildSiegeMapInfoMsg_113_6()
		{
			guildName = string.Empty;
			rankList = new List<PCustomDataType.PKeyString>();
		}

		public static int getCode()
		{
			return 28934;
		}

		/// <summary>
		/// The rank list sits between guildName and the hp pair, so it must be fully consumed
		/// before hp and hpFull are read.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			guildName = proto_util.readString(msdata);

			PCustomDataType.PKeyString.readLoop(msdata, rankList);

			hp = proto_util.readUInt(msdata);
			hpFull = proto_util.readUInt(msdata);
		}
	}
    
	public class GuildSiegeGiveCollectMsg_113_8 : BaseProto
	{
		public ushort code;
		public byte camp;
		public ushort score;
		public ushort repu;
		public ushort hp;

		public static int getCode()
		{
			return 28936;
		}

		/// <summary>
		/// All five fields have fixed sizes, so the payload is read straight through with no loop.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			camp = proto_util.readUByte(msdata);
			score = proto_util.readUShort(msdata);
			repu = proto_util.readUShort(msdata);
			hp = proto_util.readUShort(msdata);
		}
	}
    
	public class GuildSiegeKillEnemyMsg_113_10 : BaseProto
	{
		// string
		public string name;
		// uint
		public uint score;

		public GuildSiegeKillEnemyMsg_113_10()
		{
			name = string.Empty;
		}

		public static int getCode()
		{
			return 28938;
		}

		public void read(MemoryStream msdata)
		{
			name = proto_util.readString(msdata);
			score = proto_util.readUInt(msdata);
		}
	}
    
	/// <summary>
	/// Suffix 9 gives 28928+9 = 28937; codes follow the suffix, not the order of classes in this
	/// file.
	/// </summary>
	public class GuildSiegeCityCampNumMsg_113_9 : BaseProto
	{
		public ushort defNum;
		public ushort attNum;
		public ushort defMaxNum;
		public ushort attMaxNum;

		public static int getCode()
		{
			return 28937;
		}

		/// <summary>
		/// Current counts are read before the maximums, defenders before attackers in each pair.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			defNum = proto_util.readUShort(msdata);
			attNum = proto_util.readUShort(msdata);
			defMaxNum = proto_util.readUShort(msdata);
			attMaxNum = proto_util.readUShort(msdata);
		}
	}
}
