/*
 * Decodes guild-related server messages. Each class reads its fields from a MemoryStream in one
 * fixed order, using proto_util helpers or the nested PCustomDataType types' own read and
 * readLoop. Each class also has a static getCode equal to the major number times 256 plus the
 * minor number in its summary, so 31_6 gives 31*256+6 = 7942. Classes with nested objects or lists
 * create them in the constructor, so read can fill them in place.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto
{
    /// <summary>
    /// 31_6 帮派的一些基础信息
    /// </summary>
    public class GuildBasicInfoMsg_31_6 : BaseProto
    {
        public ushort code;
        public PCustomDataType.PGuildBase info;
        public PCustomDataType.PGuildOtherInfo other;

        /// <summary>
        /// Creates info and other up front because read calls their read methods on the existing
        /// instances; without this, read would dereference null fields.
        /// </summary>
        public GuildBasicInfoMsg_31_6()
        {
            info = new PCustomDataType.PGuildBase();
            other = new PCustomDataType.PGuildOtherInfo();
        }

        /// <summary>
        /// The status code comes first, then the guild base block, then the other-info block. Each
        /// nested read continues from where the previous one stopped, so the order must match the
        /// incoming layout or every later field shifts.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            info.read(msdata);
            other.read(msdata);
        }

        /// <summary>
        /// 7942 is 31*256 + 6, the 31_6 label in this class's summary.
        /// </summary>
        public static int getCode()
        {
            return 7942;
        }
    }

    /// <summary>
    /// 31_11 帮派审批操作
    /// </summary>
    public class GuildApproveMsg_31_11 : BaseProto
    {
        public ushort code;
        public uint guildId;

        /// <summary>
        /// A ushort status code is followed by a uint guild id, read in that order.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            guildId = proto_util.readUInt(msdata);
        }

        public static int getCode()
        {
            return 7947;
        }
    }

    /// <summary>
    /// 31_12 帮派审批列表
    /// </summary>
    public class GuildApproveListMsg_31_12 : BaseProto
    {
        public ushort code;
        public List<PCustomDataType.PGuildApplyMember> list;

        /// <summary>
        /// The list is created here because read hands it to readLoop to fill, instead of assigning
        /// a new list.
        /// </summary>
        public GuildApproveListMsg_31_12()
        {
            list = new List<PCustomDataType.PGuildApplyMember>();
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            // readLoop receives the stream and the constructor's list and fills that same list
            // instance.
            PCustomDataType.PGuildApplyMember.readLoop(msdata, list);
        }

        public static int getCode()
        {
            return 7948;
        }
    }

    /// <summary>
    /// 31_27 帮派boss信息
    /// </summary>
    public class GuildBossInfoMsg_31_27 : BaseProto
    {
        public byte seqId;
        public byte isOpen;
        public byte peopleNum;
        public byte roomFull;
        public byte enterTimes;
        public byte totalEnterTimes;
        public uint bossHp;
        public uint bossHpFull;

        /// <summary>
        /// Six single-byte fields are read before the two uint HP values. Swapping any two reads
        /// would misplace every field after them.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            seqId = proto_util.readUByte(msdata);
            isOpen = proto_util.readUByte(msdata);
            peopleNum = proto_util.readUByte(msdata);
            roomFull = proto_util.readUByte(msdata);
            enterTimes = proto_util.readUByte(msdata);
            totalEnterTimes = proto_util.readUByte(msdata);
            bossHp = proto_util.readUInt(msdata);
            bossHpFull = proto_util.readUInt(msdata);
        }

        public static int getCode()
        {
            return 7963;
        }
    }

    /// <summary>
    /// 31_32 帮派boss结束
    /// </summary>
    public class GuildBossEndTypeMsg_31_32 : BaseProto
    {
        public byte type;

        /// <summary>
        /// The message body is a single byte.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            type = proto_util.readUByte(msdata);
        }

        public static int getCode()
        {
            return 7968;
        }
    }

    /// <summary>
    /// 31_52 帮派夺宝中止
    /// </summary>
    public class GuildAuctionMsg_31_52 : BaseProto
    {
        public ushort code;
        public uint id;

        /// <summary>
        /// The status code is read before the uint id, the same layout as GuildApproveMsg_31_11
        /// under a different code.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            id = proto_util.readUInt(msdata);
        }

        public static int getCode()
        {
            return 7988;
        }
    }

    /// <summary>
    /// 31_63 帮派神兽信息更新
    /// </summary>
    public class GuildAnimalMsg_31_63 : BaseProto
    {
        public byte lvl;
        public uint exp;

        /// <summary>
        /// Level is a single byte and exp a uint, read in that order.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            lvl = proto_util.readUByte(msdata);
            exp = proto_util.readUInt(msdata);
        }

        public static int getCode()
        {
            return 7999;
        }
    }

    /// <summary>
    /// 31_72 帮派响应邀请的消息确认
    /// </summary>
    public class GuildAnswerInviteMsg_31_72 : BaseProto
    {
        public ushort code;
        public ulong answerId;
        public string name;
        public bool isAgree;

        /// <summary>
        /// name starts as an empty string so it is non-null before read runs; read then replaces it
        /// with the decoded string.
        /// </summary>
        public GuildAnswerInviteMsg_31_72()
        {
            name = string.Empty;
        }

        /// <summary>
        /// Reads the code, then a 64-bit id, a string and a bool. The string read must consume
        /// exactly its own bytes for isAgree to land on the right byte.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            answerId = proto_util.readULong(msdata);
            name = proto_util.readString(msdata);
            isAgree = proto_util.readBool(msdata);
        }

        public static int getCode()
        {
            return 8008;
        }
    }

    /// <summary>
    /// 31_75 帮派boss的副本次数信息
    /// </summary>
    public class GuildBossDungeonCountMsg_31_75 : BaseProto
    {
        public ushort count;
        public ushort maxCount;

        /// <summary>
        /// count and maxCount are both ushort, read back to back.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            count = proto_util.readUShort(msdata);
            maxCount = proto_util.readUShort(msdata);
        }

        public static int getCode()
        {
            return 8011;
        }
    }
}
