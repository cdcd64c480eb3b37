/*
 * Decodes the achievement messages. Each class pairs a read that parses fields in wire order with
 * a getCode that packs the message's two numbers as first*256+second; for example, 37_1 gives
 * 9473. Lists are allocated with each object and filled in place by read.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto
{
    /// <summary>
    /// 37_1 成就信息
    /// </summary>
    public class AchieveAchieveMsg_37_1 : BaseProto
    {
        public List<PCustomDataType.PAchieve> list = new List<PCustomDataType.PAchieve>();

        public void read(MemoryStream msdata)
        {
            PCustomDataType.PAchieve.readLoop(msdata, list);
        }

        public static int getCode()
        {
            return 9473;
        }
    }

    /// <summary>
    /// 37_2 领取成就奖励
    /// </summary>
    public class AchieveGetRewardMsg_37_2 : BaseProto
    {
        public ushort code;
        public ushort id;

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            // id follows code, so the two reads must keep this order.
            id = proto_util.readUShort(msdata);
        }

        public static int getCode()
        {
            return 9474;
        }
    }

    /// <summary>
    /// 37_3 成就进度更新
    /// </summary>
    public class AchieveUpdateMsg_37_3 : BaseProto
    {
        public byte type;
        public byte subtype;
        public uint n;
        public List<uint> doList = new List<uint>();

        public void read(MemoryStream msdata)
        {
            // type and subtype are single bytes read first, then n, then the ids in doList.
            // Changing any read's width would shift every later field.
            type = proto_util.readUByte(msdata);
            subtype = proto_util.readUByte(msdata);
            n = proto_util.readUInt(msdata);
            proto_util.readLoopUInt(msdata, doList);
        }

        public static int getCode()
        {
            return 9475;
        }
    }

    /// <summary>
    /// 37_4 一键领取
    /// </summary>
    public class AchieveBatchGetRewardMsg_37_4 : BaseProto
    {
        public List<ushort> list = new List<ushort>();

        public void read(MemoryStream msdata)
        {
            // The message is only the run of ushort ids, with no result code ahead of it, unlike
            // 37_2.
            proto_util.readLoopUShort(msdata, list);
        }

        public static int getCode()
        {
            return 9476;
        }
    }

    /// <summary>
    /// 37_10 成就点
    /// </summary>
    public class AchievePointMsg_37_10 : BaseProto
    {
        public uint point;

        public void read(MemoryStream msdata)
        {
            point = proto_util.readUInt(msdata);
        }

        public static int getCode()
        {
            // 9482 is 37*256+10. The numbers jump from 4 to 10, so codes in this group are not
            // consecutive.
            return 9482;
        }
    }

    /// <summary>
    /// 37_11 成就称号升级
    /// </summary>
    public class AchieveUpgradeTitleMsg_37_11 : BaseProto
    {
        public ushort code;

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
        }

        public static int getCode()
        {
            return 9483;
        }
    }

    /// <summary>
    /// 37_12 成就称号等级更新
    /// </summary>
    public class AchieveUpdateTitleMsg_37_12 : BaseProto
    {
        public ulong roleId;
        public byte lvl;

        public void read(MemoryStream msdata)
        {
            // roleId is read before lvl, so each update names the role whose title level it
            // carries.
            roleId = proto_util.readULong(msdata);
            lvl = proto_util.readUByte(msdata);
        }

        public static int getCode()
        {
            return 9484;
        }
    }

}
