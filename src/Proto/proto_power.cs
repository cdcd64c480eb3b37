/*
 * Message classes for the 56 and 57 groups. Each has a read method that takes big-endian fields in
 * declaration order through proto_util, and a static getCode. The star messages 57_1 to 57_3 share
 * showList and, in the first two, recoList. Each list goes on the wire as a two-byte count
 * followed by two-byte items, so the counts fix where every later field begins.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto
{
    /// <summary>
    /// 56_3 删除神力道具 (repos 0 背包)
    /// </summary>
    public class PowerRemoveMsg_56_3 : BaseProto
    {
        public byte repos;
        public List<uint> list = new List<uint>();

        public void read(MemoryStream msdata)
        {
            repos = proto_util.readUByte(msdata);
            // readLoopUInt appends, so reading into an instance that already holds ids keeps the
            // old ones. A fresh instance is needed for each message.
            proto_util.readLoopUInt(msdata, list);
        }

        public static int getCode()
        {
            // 14339 = 56 × 256 + 3. The 57 codes below are 57 × 256 plus the item number, for
            // example 14593 for 57_1.
            return 14339;
        }
    }

    /// <summary>
    /// 57_1 星图信息
    /// </summary>
    public class PowerStarInfoMsg_57_1 : BaseProto
    {
        public byte remTimes;
        public byte remBuyTimes;
        public int updateTimes;
        public List<ushort> showList = new List<ushort>();
        public List<ushort> recoList = new List<ushort>();
        public byte recoIndex;

        public void read(MemoryStream msdata)
        {
            remTimes = proto_util.readUByte(msdata);
            remBuyTimes = proto_util.readUByte(msdata);
            // updateTimes is read as a signed four-byte value, so a wire value of 0xFFFFFFFF
            // arrives as -1.
            updateTimes = proto_util.readInt(msdata);
            proto_util.readLoopUShort(msdata, showList);
            proto_util.readLoopUShort(msdata, recoList);
            // recoIndex comes after both lists, so its offset depends on their counts. With 3 show
            // entries and 2 reco entries it starts at byte 20: 1 + 1 + 4, then 2 + 6, then 2 + 4.
            recoIndex = proto_util.readUByte(msdata);
        }

        public static int getCode()
        {
            return 14593;
        }
    }

    /// <summary>
    /// 57_2 点星
    /// </summary>
    public class PowerStarHitMsg_57_2 : BaseProto
    {
        public ushort code;
        public byte remTimes;
        public List<ushort> showList = new List<ushort>();
        public List<ushort> recoList = new List<ushort>();
        public byte recoIndex;

        public void read(MemoryStream msdata)
        {
            // code is read first in each reply here. Its values are not interpreted anywhere in
            // these classes.
            code = proto_util.readUShort(msdata);
            remTimes = proto_util.readUByte(msdata);
            proto_util.readLoopUShort(msdata, showList);
            proto_util.readLoopUShort(msdata, recoList);
            recoIndex = proto_util.readUByte(msdata);
        }

        public static int getCode()
        {
            return 14594;
        }
    }

    /// <summary>
    /// 57_3 刷新星图
    /// </summary>
    public class PowerStarUpdateMsg_57_3 : BaseProto
    {
        public ushort code;
        public int updateTimes;
        public List<ushort> showList = new List<ushort>();

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            // This reply carries no recoList or recoIndex. It reads updateTimes and then showList
            // only.
            updateTimes = proto_util.readInt(msdata);
            proto_util.readLoopUShort(msdata, showList);
        }

        public static int getCode()
        {
            return 14595;
        }
    }

    /// <summary>
    /// 57_4 购买星图
    /// </summary>
    public class PowerStarBuyMsg_57_4 : BaseProto
    {
        public ushort code;
        public byte remBuyTimes;

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            // The whole reply is three bytes: a ushort code and one remaining-count byte.
            remBuyTimes = proto_util.readUByte(msdata);
        }

        public static int getCode()
        {
            return 14596;
        }
    }

}
