/*
 * Decodes guild replies into message objects and encodes guild requests into byte streams. In each
 * reply class, read calls proto_util in a fixed order, and that order is the wire layout: moving,
 * adding or dropping one read shifts every later field. List fields are rebuilt as new lists on
 * each read and filled by a readLoop helper. Module_31's static writers are the request side;
 * GuildMode calls one per request and passes the stream to AppNet.gameNet.send. The classes share
 * no state, and a few of them only hold fields and have no read method.
 */
using System;
using System.IO;

namespace Proto
{
    /// <summary>
    /// One page of a guild's member list. GuildMode.SetGuildMembersList keeps the first page it
    /// receives for each guildId. It appends a later message only when that message's page is one
    /// past the cached page, so the page value drives the merge.
    /// </summary>
    public class GuildMemberListMsg_31_7 : BaseProto
    {
        /// <summary>
        /// Key under which GuildMode.guildMembersDic caches and merges this guild's pages.
        /// </summary>
        public uint guildId;
        /// <summary>
        /// GuildMode.GetGuildMembersInfo asks for this value plus one next. After a merge, the
        /// cached message carries the newest page number that was accepted.
        /// </summary>
        public byte page;
        public byte sum;
        /// <summary>
        /// Members of this page only. On a merge, GuildMode appends them to the list of the first
        /// message cached for the guild, so that list grows across pages.
        /// </summary>
        public System.Collections.Generic.List<PCustomDataType.PGuildMember> list;

        /// <summary>
        /// Reads a uint and two bytes, then the member loop. The three scalar reads must stay in
        /// this order and before the loop.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            guildId = proto_util.readUInt(msdata);
            page = proto_util.readUByte(msdata);
            sum = proto_util.readUByte(msdata);
            // A new list on every read keeps members from an earlier decode of the same instance
            // out of the result; readLoop adds into it.
            list = new System.Collections.Generic.List<PCustomDataType.PGuildMember>();
            PCustomDataType.PGuildMember.readLoop(msdata, list);
        }
    }

    /// <summary>
    /// A page of guild summaries. GuildMode.SetOtherList replaces its stored message with this
    /// whole object instead of appending, unlike member and log pages.
    /// </summary>
    public class GuildOtherListMsg_31_8 : BaseProto
    {
        public byte page;
        public byte sum;
        public System.Collections.Generic.List<PCustomDataType.PGuildBase> list;

        /// <summary>
        /// Two bytes come first and the summary loop comes last; the list is recreated each time,
        /// as in the other readers.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            page = proto_util.readUByte(msdata);
            sum = proto_util.readUByte(msdata);
            list = new System.Collections.Generic.List<PCustomDataType.PGuildBase>();
            PCustomDataType.PGuildBase.readLoop(msdata, list);
        }
    }

    /// <summary>
    /// A page of guild log entries. GuildMode.SetLogList keeps the first one it receives. When
    /// cached page N is followed by page N+1, it copies page and sum onto the cached message and
    /// appends the entries. Any other page number is dropped without an update event.
    /// </summary>
    public class GuildLogMsg_31_15 : BaseProto
    {
        public byte page;
        public byte sum;
        public System.Collections.Generic.List<PCustomDataType.PGuildLog> list;

        public void read(MemoryStream msdata)
        {
            page = proto_util.readUByte(msdata);
            sum = proto_util.readUByte(msdata);
            list = new System.Collections.Generic.List<PCustomDataType.PGuildLog>();
            PCustomDataType.PGuildLog.readLoop(msdata, list);
        }
    }

    /// <summary>
    /// Holds fields only: it has no BaseProto base and no read method, so it is not decoded by the
    /// pattern the other classes follow.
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

    /// <summary>
    /// The guild recommended to a role without one; GuildRecomendTipsView shows its name and joins
    /// it by id.
    /// </summary>
	public class GuildRecomendMsg_31_23 : BaseProto
	{
		public uint recomendId;
		/// <summary>
		/// Initialised so that the name is never null before read runs.
		/// </summary>
		public string guildName = string.Empty;

        /// <summary>
        /// The id is read before the name. GuildMode.GuildRecomend stores the decoded message, and
        /// GuildMode.ShowGuildRecomend becomes true once any message is stored.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            recomendId = proto_util.readUInt(msdata);
            guildName = proto_util.readString(msdata);
        }
	}
	
    /// <summary>
    /// Plain holder of a guild id, a time and a result flag, with no read or write logic of its
    /// own.
    /// </summary>
    public class ApplyInfo
    {
        public uint guildId;
        public uint time;
        public bool result;
    }

    /// <summary>
    /// Three bytes in the order cur, max, pos. This is the same shape as GuildMode.UpdatePrayInfo's
    /// parameters. That method sets its pray red dot when max - cur is above zero and the pray view
    /// has not been opened. For example, cur 1 and max 3 leave 2, so the dot is shown.
    /// </summary>
    public class GuildPrayInfoMsg_31_39 : BaseProto
    {
        public byte cur;
        public byte max;
        public byte pos;

        public void read(MemoryStream msdata)
        {
            cur = proto_util.readUByte(msdata);
            max = proto_util.readUByte(msdata);
            pos = proto_util.readUByte(msdata);
        }
    }

    /// <summary>
    /// The guild id list uses readLoopUInt, the read counterpart of the writeLoopUInt that
    /// write_31_44 uses for the one-key apply request.
    /// </summary>
    public class GuildOnekeyApplyMsg_31_44 : BaseProto
    {
        public System.Collections.Generic.List<uint> guildIds;

        public void read(MemoryStream msdata)
        {
            // A count of 0 gives an empty list, not null.
            guildIds = new System.Collections.Generic.List<uint>();
            proto_util.readLoopUInt(msdata, guildIds);
        }
    }

    /// <summary>
    /// A single uint id, the same shape GuildMode.UpdateDepotAuction stores as DepotAuctionId.
    /// </summary>
    public class GuildDepotAuctionMsg_31_26 : BaseProto
    {
        public uint id;

        public void read(MemoryStream msdata)
        {
            id = proto_util.readUInt(msdata);
        }
    }

    /// <summary>
    /// A single uint id. GuildMode.UpdateDelDepotItem takes an id of this shape and removes the
    /// first depot entry that carries it.
    /// </summary>
    public class GuildDelDepotItemMsg_31_59 : BaseProto
    {
        public uint id;

        public void read(MemoryStream msdata)
        {
            id = proto_util.readUInt(msdata);
        }
    }

    /// <summary>
    /// A state byte followed by a uint; reading them in the other order would misalign both.
    /// GuildMode.UpdateMTaskState takes a byte state and a uint time of the same shape, and treats
    /// state 1 as open.
    /// </summary>
    public class GuildMeTaskInfoMsg_31_61 : BaseProto
    {
        public byte state;
        public uint leftTime;

        public void read(MemoryStream msdata)
        {
            state = proto_util.readUByte(msdata);
            leftTime = proto_util.readUInt(msdata);
        }
    }

    /// <summary>
    /// One uint score, the shape GuildMode.UpdateMTaskScore stores as MTaskScore.
    /// </summary>
    public class GuildMeTaskScoreMsg_31_62 : BaseProto
    {
        public uint score;

        public void read(MemoryStream msdata)
        {
            score = proto_util.readUInt(msdata);
        }
    }

    /// <summary>
    /// count is a ushort here, matching the type of GuildMode.AnimalPrayCount.
    /// </summary>
    public class GuildPrayCountMsg_31_65 : BaseProto
    {
        public ushort count;

        public void read(MemoryStream msdata)
        {
            count = proto_util.readUShort(msdata);
        }
    }

    /// <summary>
    /// A ulong role id followed by a byte. Besides setting the box count,
    /// GuildMode.UpdatePresentBox adds roleId to GrantRoles and asks the server for gift info
    /// again.
    /// </summary>
    public class GuildPresentBoxMsg_31_50 : BaseProto
    {
        public ulong roleId;
        // A byte like GuildWelfareMsg_31_45.boxCount, which GuildMode sets from it.
        public byte restBoxCount;

        public void read(MemoryStream msdata)
        {
            roleId = proto_util.readULong(msdata);
            restBoxCount = proto_util.readUByte(msdata);
        }
    }

    /// <summary>
    /// Counts for one NPC. GuildMode.UpdateRobberInfo stores the message keyed by npc, replacing
    /// any earlier entry for the same npc. GetRobberStr then formats num and maxNum into its text.
    /// </summary>
    public class GuildRobberMapInfoMsg_31_56 : BaseProto
    {
        public uint npc;
        public byte num;
        public byte maxNum;

        public void read(MemoryStream msdata)
        {
            npc = proto_util.readUInt(msdata);
            num = proto_util.readUByte(msdata);
            maxNum = proto_util.readUByte(msdata);
        }
    }
    /// <summary>
    /// Carries the fields in the order write_31_72 writes them, but has no read method.
    /// </summary>
    public class AcceptMsg_31_72 : BaseProto 
    {
        public uint guildId;
        public uint roleId;
        public bool agree;
    }

    /// <summary>
    /// Every writer returns a new stream holding the module code byte 31 first, then the action
    /// code byte, then the fields in parameter order.
    /// </summary>
    public class Module_31
    {
        /// <summary>
        /// Field order here is the wire layout: the name string, then the icon uint.
        /// </summary>
        public static MemoryStream write_31_1(string name, uint icon)
        {
            MemoryStream stream = new MemoryStream();
            stream.writeUByte(31);
            stream.writeUByte(1);
            stream.writeString(name);
            stream.writeUInt(icon);
            return stream;
        }

        /// <summary>
        /// Action codes without fields, like this one, are only the two header bytes.
        /// </summary>
        public static MemoryStream write_31_2()
        {
            MemoryStream stream = new MemoryStream();
            stream.writeUByte(31);
            stream.writeUByte(2);
            return stream;
        }

        /// <summary>
        /// GuildMode.ManageGuild passes pos as 0 by default, so operations that need no position
        /// still send the byte.
        /// </summary>
        public static MemoryStream write_31_3(byte operation, ulong roleId, byte pos)
        {
            MemoryStream stream = new MemoryStream();
            stream.writeUByte(31);
            stream.writeUByte(3);
            stream.writeUByte(operation);
            stream.writeULong(roleId);
            stream.writeUByte(pos);
            return stream;
        }

        public static MemoryStream write_31_4()
        {
            MemoryStream stream = new MemoryStream();
            stream.writeUByte(31);
            stream.writeUByte(4);
            return stream;
        }

        public static MemoryStream write_31_5(string announcement)
        {
            MemoryStream stream = new MemoryStream();
            stream.writeUByte(31);
            stream.writeUByte(5);
            stream.writeString(announcement);
            return stream;
        }

        public static MemoryStream write_31_6(uint guildId)
        {
            MemoryStream stream = new MemoryStream();
            stream.writeUByte(31);
            stream.writeUByte(6);
            stream.writeUInt(guildId);
            return stream;
        }

        /// <summary>
        /// page comes from GuildMode.GetGuildMembersInfo: 1 for a fresh load, otherwise the cached
        /// page plus one.
        /// </summary>
        public static MemoryStream write_31_7(uint guildId, byte page)
        {
            MemoryStream stream = new MemoryStream();
            stream.writeUByte(31);
            stream.writeUByte(7);
            stream.writeUInt(guildId);
            stream.writeUByte(page);
            return stream;
        }

        /// <summary>
        /// Writes page as a ushort, then the mask flag.
        /// </summary>
        public static MemoryStream write_31_8(ushort page, bool mask)
        {
            MemoryStream stream = new MemoryStream();
            stream.writeUByte(31);
            stream.writeUByte(8);
            stream.writeUShort(page);
            stream.writeBool(mask);
            return stream;
        }

        public static MemoryStream write_31_9(string guildName)
        {
            MemoryStream stream = new MemoryStream();
            stream.writeUByte(31);
            stream.writeUByte(9);
            stream.writeString(guildName);
            return stream;
        }

        public static MemoryStream write_31_10(string ownerName)
        {
            MemoryStream stream = new MemoryStream();
            stream.writeUByte(31);
            stream.writeUByte(10);
            stream.writeString(ownerName);
            return stream;
        }

        public static MemoryStream write_31_11(uint guildId)
        {
            MemoryStream stream = new MemoryStream();
            stream.writeUByte(31);
            stream.writeUByte(11);
            stream.writeUInt(guildId);
            return stream;
        }

        public static MemoryStream write_31_12()
        {
            MemoryStream stream = new MemoryStream();
            stream.writeUByte(31);
            stream.writeUByte(12);
            return stream;
        }

        /// <summary>
        /// GuildMode.Verify passes the applicant's id, name and accept flag straight through, in
        /// that order.
        /// </summary>
        public static MemoryStream write_31_13(ulong roleId, string roleName, bool result)
        {
            MemoryStream stream = new MemoryStream();
            stream.writeUByte(31);
            stream.writeUByte(13);
            stream.writeULong(roleId);
            stream.writeString(roleName);
            stream.writeBool(result);
            return stream;
        }

        public static MemoryStream write_31_14()
        {
            MemoryStream stream = new MemoryStream();
            stream.writeUByte(31);
            stream.writeUByte(14);
            return stream;
        }

        /// <summary>
        /// GuildMode.GetLogList sends 1 when no log is cached, otherwise the cached page plus one.
        /// </summary>
        public static MemoryStream write_31_15(byte page)
        {
            MemoryStream stream = new MemoryStream();
            stream.writeUByte(31);
            stream.writeUByte(15);
            stream.writeUByte(page);
            return stream;
        }

        /// <summary>
        /// Two ushorts around one byte: levelLimit, autoAccept, lvl.
        /// </summary>
        public static MemoryStream write_31_17(ushort levelLimit, byte autoAccept, ushort lvl)
        {
            MemoryStream stream = new MemoryStream();
            stream.writeUByte(31);
            stream.writeUByte(17);
            stream.writeUShort(levelLimit);
            stream.writeUByte(autoAccept);
            stream.writeUShort(lvl);
            return stream;
        }

        public static MemoryStream write_31_20(uint guildId)
        {
            MemoryStream stream = new MemoryStream();
            stream.writeUByte(31);
            stream.writeUByte(20);
            stream.writeUInt(guildId);
            return stream;
        }

        public static MemoryStream write_31_21()
        {
            MemoryStream stream = new MemoryStream();
            stream.writeUByte(31);
            stream.writeUByte(21);
            return stream;
        }

        public static MemoryStream write_31_22()
        {
            MemoryStream stream = new MemoryStream();
            stream.writeUByte(31);
            stream.writeUByte(22);
            return stream;
        }

        public static MemoryStream write_31_27()
        {
            MemoryStream stream = new MemoryStream();
            stream.writeUByte(31);
            stream.writeUByte(27);
            return stream;
        }

        public static MemoryStream write_31_28(byte seqId)
        {
            MemoryStream stream = new MemoryStream();
            stream.writeUByte(31);
            stream.writeUByte(28);
            stream.writeUByte(seqId);
            return stream;
        }

        public static MemoryStream write_31_29(byte seqId)
        {
            MemoryStream stream = new MemoryStream();
            stream.writeUByte(31);
            stream.writeUByte(29);
            stream.writeUByte(seqId);
            return stream;
        }

        public static MemoryStream write_31_30()
        {
            MemoryStream stream = new MemoryStream();
            stream.writeUByte(31);
            stream.writeUByte(30);
            return stream;
        }

        public static MemoryStream write_31_36()
        {
            MemoryStream stream = new MemoryStream();
            stream.writeUByte(31);
            stream.writeUByte(36);
            return stream;
        }

        public static MemoryStream write_31_37(uint skillId)
        {
            MemoryStream stream = new MemoryStream();
            stream.writeUByte(31);
            stream.writeUByte(37);
            stream.writeUInt(skillId);
            return stream;
        }

        public static MemoryStream write_31_39()
        {
            MemoryStream stream = new MemoryStream();
            stream.writeUByte(31);
            stream.writeUByte(39);
            return stream;
        }

        public static MemoryStream write_31_40(byte type)
        {
            MemoryStream stream = new MemoryStream();
            stream.writeUByte(31);
            stream.writeUByte(40);
            stream.writeUByte(type);
            return stream;
        }

        /// <summary>
        /// The list is encoded by proto_util.writeLoopUInt after the header bytes, the same helper
        /// family whose readLoopUInt decodes GuildOnekeyApplyMsg_31_44.
        /// </summary>
        public static MemoryStream write_31_44(System.Collections.Generic.List<uint> guildIds)
        {
            MemoryStream stream = new MemoryStream();
            stream.writeUByte(31);
            stream.writeUByte(44);
            proto_util.writeLoopUInt(stream, guildIds);
            return stream;
        }

        public static MemoryStream write_31_45()
        {
            MemoryStream stream = new MemoryStream();
            stream.writeUByte(31);
            stream.writeUByte(45);
            return stream;
        }

        public static MemoryStream write_31_46()
        {
            MemoryStream stream = new MemoryStream();
            stream.writeUByte(31);
            stream.writeUByte(46);
            return stream;
        }

        public static MemoryStream write_31_47()
        {
            MemoryStream stream = new MemoryStream();
            stream.writeUByte(31);
            stream.writeUByte(47);
            return stream;
        }

        public static MemoryStream write_31_48()
        {
            MemoryStream stream = new MemoryStream();
            stream.writeUByte(31);
            stream.writeUByte(48);
            return stream;
        }

        public static MemoryStream write_31_49()
        {
            MemoryStream stream = new MemoryStream();
            stream.writeUByte(31);
            stream.writeUByte(49);
            return stream;
        }

        public static MemoryStream write_31_50(ulong roleId)
        {
            MemoryStream stream = new MemoryStream();
            stream.writeUByte(31);
            stream.writeUByte(50);
            stream.writeULong(roleId);
            return stream;
        }

        public static MemoryStream write_31_51()
        {
            MemoryStream stream = new MemoryStream();
            stream.writeUByte(31);
            stream.writeUByte(51);
            return stream;
        }

        /// <summary>
        /// id is written before price; GuildMode.DepotAuctionItem passes both through unchanged.
        /// </summary>
        public static MemoryStream write_31_52(uint id, uint price)
        {
            MemoryStream stream = new MemoryStream();
            stream.writeUByte(31);
            stream.writeUByte(52);
            stream.writeUInt(id);
            stream.writeUInt(price);
            return stream;
        }

        /// <summary>
        /// GuildMode.GetMemberList computes page separately for each type from its cached box-role
        /// list.
        /// </summary>
        public static MemoryStream write_31_53(byte type, byte page)
        {
            MemoryStream stream = new MemoryStream();
            stream.writeUByte(31);
            stream.writeUByte(53);
            stream.writeUByte(type);
            stream.writeUByte(page);
            return stream;
        }

        public static MemoryStream write_31_54()
        {
            MemoryStream stream = new MemoryStream();
            stream.writeUByte(31);
            stream.writeUByte(54);
            return stream;
        }

        /// <summary>
        /// GuildMode.GetRobberMapInfo builds this only when the player's map id is 42000.
        /// </summary>
        public static MemoryStream write_31_56(uint id)
        {
            MemoryStream stream = new MemoryStream();
            stream.writeUByte(31);
            stream.writeUByte(56);
            stream.writeUInt(id);
            return stream;
        }

        /// <summary>
        /// GuildMode.FightGuildRobberForTeam sends this and then changes scene at once, without
        /// waiting for a reply.
        /// </summary>
        public static MemoryStream write_31_58(uint npcId)
        {
            MemoryStream stream = new MemoryStream();
            stream.writeUByte(31);
            stream.writeUByte(58);
            stream.writeUInt(npcId);
            return stream;
        }

        public static MemoryStream write_31_59(uint id)
        {
            MemoryStream stream = new MemoryStream();
            stream.writeUByte(31);
            stream.writeUByte(59);
            stream.writeUInt(id);
            return stream;
        }

        public static MemoryStream write_31_60()
        {
            MemoryStream stream = new MemoryStream();
            stream.writeUByte(31);
            stream.writeUByte(60);
            return stream;
        }

        public static MemoryStream write_31_63()
        {
            MemoryStream stream = new MemoryStream();
            stream.writeUByte(31);
            stream.writeUByte(63);
            return stream;
        }

        /// <summary>
        /// GuildMode.FeedGuildAnimal saves type and the animal's current level before sending. The
        /// later feed message indexes the animal config with them.
        /// </summary>
        public static MemoryStream write_31_64(byte type)
        {
            MemoryStream stream = new MemoryStream();
            stream.writeUByte(31);
            stream.writeUByte(64);
            stream.writeUByte(type);
            return stream;
        }

        public static MemoryStream write_31_65()
        {
            MemoryStream stream = new MemoryStream();
            stream.writeUByte(31);
            stream.writeUByte(65);
            return stream;
        }

        public static MemoryStream write_31_66(string newName)
        {
            MemoryStream stream = new MemoryStream();
            stream.writeUByte(31);
            stream.writeUByte(66);
            stream.writeString(newName);
            return stream;
        }

        public static MemoryStream write_31_68()
        {
            MemoryStream stream = new MemoryStream();
            stream.writeUByte(31);
            stream.writeUByte(68);
            return stream;
        }

        public static MemoryStream write_31_69()
        {
            MemoryStream stream = new MemoryStream();
            stream.writeUByte(31);
            stream.writeUByte(69);
            return stream;
        }

        public static MemoryStream write_31_70(ulong roleId)
        {
            MemoryStream stream = new MemoryStream();
            stream.writeUByte(31);
            stream.writeUByte(70);
            stream.writeULong(roleId);
            return stream;
        }

        /// <summary>
        /// roleId is written as a ulong. GuildMode.AgreeGuild's uint roleId is widened to fit.
        /// </summary>
        public static MemoryStream write_31_72(uint guildId, ulong roleId, bool agree)
        {
            MemoryStream stream = new MemoryStream();
            stream.writeUByte(31);
            stream.writeUByte(72);
            stream.writeUInt(guildId);
            stream.writeULong(roleId);
            stream.writeBool(agree);
            return stream;
        }

        public static MemoryStream write_31_74()
        {
            MemoryStream stream = new MemoryStream();
            stream.writeUByte(31);
            stream.writeUByte(74);
            return stream;
        }

        public static MemoryStream write_31_77()
        {
            MemoryStream stream = new MemoryStream();
            stream.writeUByte(31);
            stream.writeUByte(77);
            return stream;
        }
    }
}
