using System;
using System.IO;

namespace Proto
{
    /// <summary>
    /// Decoded guild details for one guild, stored by GuildMode under info.id.
    /// </summary>
    public class GuildBasicInfoMsg_31_6
    {
        public PCustomDataType.PGuildBase info;
        public PCustomDataType.PGuildOtherInfo other;
        public uint worshipedTime;
    }

    /// <summary>
    /// One page of a guild's member list. page is the page number this reply carries and sum is the
    /// total page count sent by the server.
    /// </summary>
    public class GuildMemberListMsg_31_7
    {
        public uint guildId;
        public byte page;
        public byte sum;
        public System.Collections.Generic.List<PCustomDataType.PGuildMember> list;
    }

    /// <summary>
    /// One page of the list of other guilds, with the same page and sum meaning as the member list.
    /// </summary>
    public class GuildOtherListMsg_31_8
    {
        public byte page;
        public byte sum;
        public System.Collections.Generic.List<PCustomDataType.PGuildBase> list;
    }

    /// <summary>
    /// One page of guild log entries. GuildMode appends a page only when its number is exactly one
    /// past the last stored page.
    /// </summary>
    public class GuildLogMsg_31_15
    {
        public byte page;
        public byte sum;
        public System.Collections.Generic.List<PCustomDataType.PGuildLog> list;
    }

    /// <summary>
    /// Worship counters: the ids already worshipped plus the daily and weekly counts and their
    /// limits.
    /// </summary>
    public class GuildMobaiInfoMsg_31_21
    {
        public System.Collections.Generic.List<uint> ids;
        public uint conContribute;
        public byte weekCnt;
        public byte weekMaxCnt;
        public byte dayCnt;
        public byte dayMaxCnt;
    }

	public class GuildRecomendMsg_31_23
	{
		public PCustomDataType.PGuildBase guildinfo;
	}
	
    public class ApplyInfo
    {
        public uint guildId;
        public uint time;
        public bool result;
    }

    /// <summary>
    /// Skill ids are copied into a new list, so later changes to the source array do not reach the
    /// message.
    /// </summary>
    public class GuildSkillInfoMsg_31_36
    {
        public GuildSkillInfoMsg_31_36(uint[] skillids)
        {
            skills = new System.Collections.Generic.List<uint>(skillids);
        }
        public System.Collections.Generic.List<uint> skills;
    }

    /// <summary>
    /// Prayer state: cur is the number of prayers used and max is the limit. The red dot shows
    /// while max - cur is above zero.
    /// </summary>
    public class GuildPrayInfoMsg_31_39
    {
        public byte cur;
        public byte max;
        public byte pos;
    }

    public class GuildOnekeyApplyMsg_31_44
    {
        public System.Collections.Generic.List<uint> guildIds;
    }

    /// <summary>
    /// Welfare data. A red dot shows when boxCount is non-zero. giftState together with giftCount
    /// decides whether the weekly box can be claimed.
    /// </summary>
    public class GuildWelfareMsg_31_45
    {
        public uint giftCount;
        public byte giftState;
        public uint boxCount;
    }

    /// <summary>
    /// Lucky dice state. A later roll reply that equals luckyNo grants the listed gifts.
    /// </summary>
    public class GuildShakeInfoMsg_31_47
    {
        public uint luckyNo;
        public byte count;
    }

    public class GuildShakeMsg_31_48
    {
        public uint roll;
        public byte count;
        public System.Collections.Generic.List<PCustomDataType.GoodsInfo> gift;
    }

    /// <summary>
    /// One page of members that a box can be given to. type picks a separate list, and each list is
    /// paged on its own.
    /// </summary>
    public class GuildBoxRoleMsg_31_53
    {
        public byte type;
        public byte page;
        public byte sum;
        public System.Collections.Generic.List<PCustomDataType.PGuildMember> list;
    }

    public class GuildDepotAuctionMsg_31_26
    {
        public uint id;
    }

    public class GuildDelDepotItemMsg_31_59
    {
        public uint id;
    }

    public class GuildMeTaskInfoMsg_31_61
    {
        public byte state;
        public uint leftTime;
    }

    public class GuildMeTaskScoreMsg_31_62
    {
        public uint score;
    }

    public class GuildAnimalMsg_31_63
    {
        public byte lvl;
        public uint exp;
    }

    public class GuildPrayCountMsg_31_65
    {
        public ushort count;
    }

    public class GuildFeedAnimalMsg_31_64 { public byte type; }

    public class GuildPresentBoxMsg_31_50
    {
        public ulong roleId;
        public uint restBoxCount;
    }

    /// <summary>
    /// Robber counts for one NPC, stored by npc so a newer reply replaces the older one.
    /// </summary>
    public class GuildRobberMapInfoMsg_31_56
    {
        public uint npc;
        public byte num;
        public byte maxNum;
    }
    /// <summary>
    /// A guild invite is sent with the target's 64-bit role id.
    /// </summary>
    public class GuildInviteMsg_31_70 : BaseProto 
    {
        public  ulong roleID;
    }

    /// <summary>
    /// Invite popup data. Only one entry per guildId is kept in GuildInviteList.
    /// </summary>
    public class GuildInvitePopUpMsg_31_71 : BaseProto  
    {
        public uint guildId;
        public uint roleId;
        public string guildName;
        public uint fight;
        public byte guildLevel;
        public byte guildRank;
        public ulong guildLeader;
        public uint guildMemberNumber;
    }

    /// <summary>
    /// Reply to an invite. guildId and roleId are sent back as they came in the popup.
    /// </summary>
    public class AcceptMsg_31_72 : BaseProto 
    {
        public uint guildId;
        public uint roleId;
        public bool agree;
    }

    /// <summary>
    /// The number of times the pet has been fed. It is compared with the pet table's bless value
    /// for the red dot.
    /// </summary>
    public class GuildFeedAnimalTimesMsg_31_76
    {
        public int times;
    }

    /// <summary>
    /// Serializers for module 31. Each write_ method starts with a 3-byte length of an empty UTF-8
    /// string, so it writes the value 0, and then the payload.
    /// </summary>
    public class Module_31
    {
		/// <summary>
		/// This writer alone adds no leading 3-byte field, so the stream is empty.
		/// </summary>
		public static MemoryStream write_31_23()
		{
			MemoryStream msg_stream = new MemoryStream();
			
			return msg_stream;
		}

        public static GuildRecomendMsg_31_23 read_31_23(MemoryStream stream)
        {
			GuildRecomendMsg_31_23 msg = new GuildRecomendMsg_31_23();
			// The whole reply is one guild record with no list count before it.
			msg.guildinfo = PCustomDataType.Pguilds.readBaseClass(stream);

            return msg;
        }

        public static MemoryStream write_31_44(System.Collections.Generic.List<uint> guildIds)
        {
            MemoryStream msg_stream = new MemoryStream();
            // Encoding an empty string gives zero bytes. The header written next is therefore
            // always 0.
            byte[] xxxx = System.Text.UTF8Encoding.UTF8.GetBytes("");
            NetManager.WriteInt(msg_stream, xxxx.Length, 3);
            // The count is cast to ushort, so it goes through unchanged only while the list has at
            // most 65535 ids.
            NetManager.WriteShort(msg_stream, (ushort)guildIds.Count, 2);
            for (int i = 0; i < guildIds.Count; i++)
                NetManager.WriteUint(msg_stream, guildIds[i], 4);
            return msg_stream;
        }

        public static GuildOnekeyApplyMsg_31_44 read_31_44(MemoryStream stream)
        {
            GuildOnekeyApplyMsg_31_44 msg = new GuildOnekeyApplyMsg_31_44();
            // The 2-byte count comes first, then that many 4-byte guild ids. A count of 0 gives an
            // empty list, not null.
            ushort len = NetManager.ReadShort(stream, 2);
            msg.guildIds = new System.Collections.Generic.List<uint>();
            for (int i = 0; i < len; i++)
                msg.guildIds.Add(NetManager.ReadUint(stream, 4));
            return msg;
        }

        public static GuildWelfareMsg_31_45 read_31_45(MemoryStream stream)
        {
            GuildWelfareMsg_31_45 msg = new GuildWelfareMsg_31_45();
            msg.giftCount = NetManager.ReadUint(stream, 4);
            msg.giftState = (byte)NetManager.ReadByte(stream);
            msg.boxCount = NetManager.ReadUint(stream, 4);
            return msg;
        }

        public static MemoryStream write_31_46()
        {
            MemoryStream msg_stream = new MemoryStream();
            byte[] xxxx = System.Text.UTF8Encoding.UTF8.GetBytes("");
            NetManager.WriteInt(msg_stream, xxxx.Length, 3);
            return msg_stream;
        }

        public static MemoryStream write_31_47()
        {
            MemoryStream msg_stream = new MemoryStream();
            byte[] xxxx = System.Text.UTF8Encoding.UTF8.GetBytes("");
            NetManager.WriteInt(msg_stream, xxxx.Length, 3);
            return msg_stream;
        }

        public static GuildShakeInfoMsg_31_47 read_31_47(MemoryStream stream)
        {
            GuildShakeInfoMsg_31_47 msg = new GuildShakeInfoMsg_31_47();
            // luckyNo is one byte on the wire even though it is stored as uint, so its value is
            // between 0 and 255.
            msg.luckyNo = (uint)NetManager.ReadByte(stream);
            msg.count = (byte)NetManager.ReadByte(stream);
            return msg;
        }

        public static MemoryStream write_31_48()
        {
            MemoryStream msg_stream = new MemoryStream();
            byte[] xxxx = System.Text.UTF8Encoding.UTF8.GetBytes("");
            NetManager.WriteInt(msg_stream, xxxx.Length, 3);
            return msg_stream;
        }

        public static GuildShakeMsg_31_48 read_31_48(MemoryStream stream)
        {
            GuildShakeMsg_31_48 msg = new GuildShakeMsg_31_48();
            // roll is read from one byte too, so the comparison with luckyNo uses values of the
            // same range.
            msg.roll = (uint)NetManager.ReadByte(stream);
            msg.count = (byte)NetManager.ReadByte(stream);
            // The gift count is a 2-byte ushort, followed by that many goods records.
            ushort strLen1 = NetManager.ReadShort(stream, 2);
            msg.gift = new System.Collections.Generic.List<PCustomDataType.GoodsInfo>();
            for (int i = 0; i < strLen1; i++)
                msg.gift.Add(PCustomDataType.PGoods.readBase1Class(stream));
            return msg;
        }

        public static MemoryStream write_31_49()
        {
            MemoryStream msg_stream = new MemoryStream();
            byte[] xxxx = System.Text.UTF8Encoding.UTF8.GetBytes("");
            NetManager.WriteInt(msg_stream, xxxx.Length, 3);
            return msg_stream;
        }

        public static MemoryStream write_31_64(byte type)
        {
            MemoryStream msg_stream = new MemoryStream();
            byte[] xxxx = System.Text.UTF8Encoding.UTF8.GetBytes("");
            NetManager.WriteInt(msg_stream, xxxx.Length, 3);
            // The feed type byte follows the 3-byte header.
            NetManager.WriteByte(msg_stream, type);
            return msg_stream;
        }

        public static GuildFeedAnimalMsg_31_64 read_31_64(MemoryStream stream)
        {
            GuildFeedAnimalMsg_31_64 msg = new GuildFeedAnimalMsg_31_64();
            msg.type = (byte)NetManager.ReadByte(stream);
            return msg;
        }

        public static GuildFeedAnimalTimesMsg_31_76 read_31_76(MemoryStream stream)
        {
            GuildFeedAnimalTimesMsg_31_76 msg = new GuildFeedAnimalTimesMsg_31_76();
            // The feed count is read from one byte into an int field.
            msg.times = NetManager.ReadInt(stream, 1);
            return msg;
        }

        public static MemoryStream write_31_51()
        {
            MemoryStream msg_stream = new MemoryStream();
            byte[] xxxx = System.Text.UTF8Encoding.UTF8.GetBytes("");
            NetManager.WriteInt(msg_stream, xxxx.Length, 3);
            return msg_stream;
        }

        public static MemoryStream write_31_30()
        {
            MemoryStream msg_stream = new MemoryStream();
            byte[] xxxx = System.Text.UTF8Encoding.UTF8.GetBytes("");
            NetManager.WriteInt(msg_stream, xxxx.Length, 3);
            return msg_stream;
        }

        public static MemoryStream write_31_36()
        {
            MemoryStream msg_stream = new MemoryStream();
            byte[] xxxx = System.Text.UTF8Encoding.UTF8.GetBytes("");
            NetManager.WriteInt(msg_stream, xxxx.Length, 3);
            return msg_stream;
        }

        public static GuildSkillInfoMsg_31_36 read_31_36(MemoryStream stream)
        {
            // The array is sized by the 2-byte count before filling, so a count of 0 gives an
            // empty skill list.
            ushort len = NetManager.ReadShort(stream, 2);
            uint[] skillids = new uint[len];
            for (int i = 0; i < len; i++)
                skillids[i] = NetManager.ReadUint(stream, 4);
            GuildSkillInfoMsg_31_36 msg = new GuildSkillInfoMsg_31_36(skillids);
            return msg;
        }

        public static MemoryStream write_31_37(uint skillId)
        {
            MemoryStream msg_stream = new MemoryStream();
            byte[] xxxx = System.Text.UTF8Encoding.UTF8.GetBytes("");
            NetManager.WriteInt(msg_stream, xxxx.Length, 3);
            NetManager.WriteUint(msg_stream, skillId, 4);
            return msg_stream;
        }

        public static MemoryStream write_31_39()
        {
            MemoryStream msg_stream = new MemoryStream();
            byte[] xxxx = System.Text.UTF8Encoding.UTF8.GetBytes("");
            NetManager.WriteInt(msg_stream, xxxx.Length, 3);
            return msg_stream;
        }

        public static GuildPrayInfoMsg_31_39 read_31_39(MemoryStream stream)
        {
            GuildPrayInfoMsg_31_39 msg = new GuildPrayInfoMsg_31_39();
            msg.cur = (byte)NetManager.ReadByte(stream);
            msg.max = (byte)NetManager.ReadByte(stream);
            msg.pos = (byte)NetManager.ReadByte(stream);
            return msg;
        }

        public static MemoryStream write_31_40(byte type)
        {
            MemoryStream msg_stream = new MemoryStream();
            byte[] xxxx = System.Text.UTF8Encoding.UTF8.GetBytes("");
            NetManager.WriteInt(msg_stream, xxxx.Length, 3);
            NetManager.WriteByte(msg_stream, type);
            return msg_stream;
        }

        public static PCustomDataType.PGuildMember read_31_33(MemoryStream stream)
        {
            PCustomDataType.PGuildMember member = PCustomDataType.Pguilds.readBase52Class(stream);
            return member;
        }	

        public static MemoryStream write_31_26(uint id, uint price)
        {
            MemoryStream msg_stream = new MemoryStream();
            byte[] xxxx = System.Text.UTF8Encoding.UTF8.GetBytes("");
            NetManager.WriteInt(msg_stream, xxxx.Length, 3);
            NetManager.WriteUint(msg_stream, id, 4);
            NetManager.WriteUint(msg_stream, price, 4);
            return msg_stream;
        }

        public static GuildDepotAuctionMsg_31_26 read_31_26(MemoryStream stream)
        {
            GuildDepotAuctionMsg_31_26 msg = new GuildDepotAuctionMsg_31_26();
            msg.id = NetManager.ReadUint(stream, 4);
            return msg;
        }

        public static MemoryStream write_31_55(ulong roleId)
        {
            MemoryStream msg_stream = new MemoryStream();
            byte[] xxxx = System.Text.UTF8Encoding.UTF8.GetBytes("");
            NetManager.WriteInt(msg_stream, xxxx.Length, 3);
            // The role id is written as 8 bytes, unlike the 4-byte guild ids.
            NetManager.WriteUlong(msg_stream, roleId, 8);
            return msg_stream;
        }

        public static MemoryStream write_31_59(uint id)
        {
            MemoryStream msg_stream = new MemoryStream();
            byte[] xxxx = System.Text.UTF8Encoding.UTF8.GetBytes("");
            NetManager.WriteInt(msg_stream, xxxx.Length, 3);
            NetManager.WriteUint(msg_stream, id, 4);
            return msg_stream;
        }

        public static GuildDelDepotItemMsg_31_59 read_31_59(MemoryStream stream)
        {
            GuildDelDepotItemMsg_31_59 msg = new GuildDelDepotItemMsg_31_59();
            msg.id = NetManager.ReadUint(stream, 4);
            return msg;
        }

        public static MemoryStream write_31_53(byte type, byte page)
        {
            MemoryStream msg_stream = new MemoryStream();
            byte[] xxxx = System.Text.UTF8Encoding.UTF8.GetBytes("");
            NetManager.WriteInt(msg_stream, xxxx.Length, 3);
            NetManager.WriteByte(msg_stream, type);
            NetManager.WriteByte(msg_stream, page);
            return msg_stream;
        }

        public static MemoryStream write_31_21()
        {
            MemoryStream msg_stream = new MemoryStream();
            byte[] xxxx = System.Text.UTF8Encoding.UTF8.GetBytes("");
            NetManager.WriteInt(msg_stream, xxxx.Length, 3);
            return msg_stream;
        }

        public static GuildMeTaskInfoMsg_31_61 read_31_61(MemoryStream stream)
        {
            GuildMeTaskInfoMsg_31_61 msg = new GuildMeTaskInfoMsg_31_61();
            msg.state = (byte)NetManager.ReadByte(stream);
            msg.leftTime = NetManager.ReadUint(stream, 4);
            return msg;
        }

        public static GuildMeTaskScoreMsg_31_62 read_31_62(MemoryStream stream)
        {
            GuildMeTaskScoreMsg_31_62 msg = new GuildMeTaskScoreMsg_31_62();
            msg.score = NetManager.ReadUint(stream, 4);
            return msg;
        }

        public static MemoryStream write_31_63()
        {
            MemoryStream msg_stream = new MemoryStream();
            byte[] xxxx = System.Text.UTF8Encoding.UTF8.GetBytes("");
            NetManager.WriteInt(msg_stream, xxxx.Length, 3);
            return msg_stream;
        }

        public static GuildAnimalMsg_31_63 read_31_63(MemoryStream stream)
        {
            GuildAnimalMsg_31_63 msg = new GuildAnimalMsg_31_63();
            msg.lvl = (byte)NetManager.ReadByte(stream);
            msg.exp = NetManager.ReadUint(stream, 4);
            return msg;
        }

        public static MemoryStream write_31_65()
        {
            MemoryStream msg_stream = new MemoryStream();
            byte[] xxxx = System.Text.UTF8Encoding.UTF8.GetBytes("");
            NetManager.WriteInt(msg_stream, xxxx.Length, 3);
            return msg_stream;
        }

        public static GuildPrayCountMsg_31_65 read_31_65(MemoryStream stream)
        {
            GuildPrayCountMsg_31_65 msg = new GuildPrayCountMsg_31_65();
            // The pray count is a 2-byte unsigned value.
            msg.count = NetManager.ReadShort(stream, 2);
            return msg;
        }

        public static MemoryStream write_31_68()
        {
            MemoryStream msg_stream = new MemoryStream();
            byte[] xxxx = System.Text.UTF8Encoding.UTF8.GetBytes("");
            NetManager.WriteInt(msg_stream, xxxx.Length, 3);
            return msg_stream;
        }

        public static MemoryStream write_31_69()
        {
            MemoryStream msg_stream = new MemoryStream();
            byte[] xxxx = System.Text.UTF8Encoding.UTF8.GetBytes("");
            NetManager.WriteInt(msg_stream, xxxx.Length, 3);
            return msg_stream;
        }
    }
}
