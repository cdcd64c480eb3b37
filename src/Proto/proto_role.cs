/*
 * Decodes role-related server messages. Each class reads fields from a MemoryStream in a fixed
 * order through proto_util or the PCustomDataType types, and returns a getCode of major*256+minor:
 * for example, 3_51 gives 768+51 = 819. Three pairs of classes share a getCode value but read
 * different layouts: both 3_57 classes return 825, both 3_56 classes return 824, and both 3_54
 * classes return 822. For these pairs, the code value alone does not tell the layouts apart.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto
{
    /// <summary>
    /// 3_51 角色积分信息
    /// </summary>
    public class RolePointMsg_3_51 : BaseProto
    {
        public byte type;
        public uint point;

        /// <summary>
        /// A one-byte type is followed by a uint point value.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            type = proto_util.readUByte(msdata);
            point = proto_util.readUInt(msdata);
        }

        public static int getCode()
        {
            return 819;
        }
    }

    /// <summary>
    /// 3_62 角色膜拜信息
    /// </summary>
    public class RoleWorshipInfoMsg_3_62 : BaseProto
    {
        public List<PCustomDataType.PMonument> monumentList;
        public List<byte> list;

        /// <summary>
        /// Both lists are created here because read fills them through loop readers instead of
        /// assigning new ones.
        /// </summary>
        public RoleWorshipInfoMsg_3_62()
        {
            monumentList = new List<PCustomDataType.PMonument>();
            list = new List<byte>();
        }

        /// <summary>
        /// The monument list is read first, then a list of bytes through readLoopUByte. The byte
        /// loop starts exactly where the monument loop stopped in the stream.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            PCustomDataType.PMonument.readLoop(msdata, monumentList);
            proto_util.readLoopUByte(msdata, list);
        }

        public static int getCode()
        {
            return 830;
        }
    }

    /// <summary>
    /// 3_30 角色在线时间
    /// </summary>
    public class RoleOnlineTimeMsg_3_30 : BaseProto
    {
        public uint time;
        public byte cm;

        /// <summary>
        /// Reads a uint time followed by a single byte cm.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            time = proto_util.readUInt(msdata);
            cm = proto_util.readUByte(msdata);
        }

        public static int getCode()
        {
            return 798;
        }
    }

    /// <summary>
    /// 3_3 角色详细属性信息  （查看他人）
    /// </summary>
    public class RoleInfoOtherMsg_3_3 : BaseProto
    {
        public ushort code;
        public List<PCustomDataType.PRoleAttr> role;
        public List<PCustomDataType.PGoods> goodsList;
        public List<PCustomDataType.PEquipPos> equipList;

        /// <summary>
        /// All three lists must exist before read, which passes each to its type's readLoop to
        /// fill.
        /// </summary>
        public RoleInfoOtherMsg_3_3()
        {
            role = new List<PCustomDataType.PRoleAttr>();
            goodsList = new List<PCustomDataType.PGoods>();
            equipList = new List<PCustomDataType.PEquipPos>();
        }

        /// <summary>
        /// After the status code come three lists back to back: role attributes, goods, then
        /// equipment slots. Each readLoop must consume only its own entries, or the next list
        /// starts at the wrong offset.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            PCustomDataType.PRoleAttr.readLoop(msdata, role);
            PCustomDataType.PGoods.readLoop(msdata, goodsList);
            PCustomDataType.PEquipPos.readLoop(msdata, equipList);
        }

        public static int getCode()
        {
            return 771;
        }
    }

    /// <summary>
    /// 3_2 角色增益列表
    /// </summary>
    public class RoleListMsg_3_2 : BaseProto
    {
        public List<PCustomDataType.PBuff> list;

        public RoleListMsg_3_2()
        {
            list = new List<PCustomDataType.PBuff>();
        }

        /// <summary>
        /// The message body is one buff list, filled into the list created by the constructor.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            PCustomDataType.PBuff.readLoop(msdata, list);
        }

        public static int getCode()
        {
            return 770;
        }
    }

    /// <summary>
    /// 3_61 角色开通功能信息
    /// </summary>
    public class RoleRegTimeFunctionMsg_3_61 : BaseProto
    {
        public List<PCustomDataType.PKeyValue> list;

        public RoleRegTimeFunctionMsg_3_61()
        {
            list = new List<PCustomDataType.PKeyValue>();
        }

        /// <summary>
        /// The message body is one key-value list, filled into the constructor's list.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            PCustomDataType.PKeyValue.readLoop(msdata, list);
        }

        public static int getCode()
        {
            return 829;
        }
    }

    /// <summary>
    /// 3_40 角色购买活力值
    /// </summary>
    public class RoleVigourBuyMsg_3_40 : BaseProto
    {
        public ushort code;
        public byte type;

        /// <summary>
        /// The status code comes first, then a one-byte type.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            type = proto_util.readUByte(msdata);
        }

        public static int getCode()
        {
            return 808;
        }
    }

    /// <summary>
    /// 3_38 角色体力礼包信息
    /// </summary>
    public class RoleVigourGiftInfoMsg_3_38 : BaseProto
    {
        public List<PCustomDataType.PVigourGiftInfo> list;

        public RoleVigourGiftInfoMsg_3_38()
        {
            list = new List<PCustomDataType.PVigourGiftInfo>();
        }

        /// <summary>
        /// The message body is one gift-info list, filled into the constructor's list.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            PCustomDataType.PVigourGiftInfo.readLoop(msdata, list);
        }

        public static int getCode()
        {
            return 806;
        }
    }

    /// <summary>
    /// 3_39 角色体力礼包领取
    /// </summary>
    public class RoleVigourGiftGetMsg_3_39 : BaseProto
    {
        public ushort code;

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
        }

        public static int getCode()
        {
            return 807;
        }
    }

    /// <summary>
    /// 3_14 the role's pk mode (1 peace, 2 team, 3 guild, 4 server, 5 all, 6 camp)
    /// </summary>
    public class RolePkModeMsg_3_14 : BaseProto
    {
        public byte pkMode;

        public void read(MemoryStream msdata)
        {
            pkMode = proto_util.readUByte(msdata);
        }

        public static int getCode()
        {
            return 782;
        }
    }

    /// <summary>
    /// 3_20 角色挂掉请求原地复活
    /// </summary>
    public class RoleReviveMsg_3_20 : BaseProto
    {
        public ushort code;
        public byte type;
        public ulong id;
        public ushort x;
        public ushort y;

        /// <summary>
        /// Reads five fields in order: the status code, a one-byte type, a 64-bit id, then x and y
        /// as ushort.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            type = proto_util.readUByte(msdata);
            id = proto_util.readULong(msdata);
            x = proto_util.readUShort(msdata);
            y = proto_util.readUShort(msdata);
        }

        public static int getCode()
        {
            return 788;
        }
    }

    /// <summary>
    /// 3_11 角色升级信息
    /// </summary>
    public class RoleUpgradeMsg_3_11 : BaseProto
    {
        public ushort lvl;
        public ulong exp;
        public ulong expFull;

        /// <summary>
        /// lvl is a ushort while exp and expFull are ulong. The width of each read call must match
        /// the incoming layout.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            lvl = proto_util.readUShort(msdata);
            exp = proto_util.readULong(msdata);
            expFull = proto_util.readULong(msdata);
        }

        public static int getCode()
        {
            return 779;
        }
    }

    /// <summary>
    /// 3_57 角色离线挂机信息
    /// </summary>
    public class RoleOffHookInfoMsg_3_57 : BaseProto
    {
        public uint hookTime;
        public uint remainTime;
        public uint exp;
        public uint expBase;
        public ushort lvlPre;
        public ushort expPre;
        public ushort lvlNext;
        public ushort expNext;
        public List<PCustomDataType.PKeyValue> expAdd;
        public List<PCustomDataType.PKeyValue> goods;

        /// <summary>
        /// expAdd and goods are created here so read can fill both through PKeyValue.readLoop.
        /// </summary>
        public RoleOffHookInfoMsg_3_57()
        {
            expAdd = new List<PCustomDataType.PKeyValue>();
            goods = new List<PCustomDataType.PKeyValue>();
        }

        /// <summary>
        /// Reads four uint fields, four ushort fields, then two key-value lists. expPre and expNext
        /// are read as ushort while exp and expBase are uint, so fields with similar names use
        /// different widths.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            hookTime = proto_util.readUInt(msdata);
            remainTime = proto_util.readUInt(msdata);
            exp = proto_util.readUInt(msdata);
            expBase = proto_util.readUInt(msdata);
            lvlPre = proto_util.readUShort(msdata);
            expPre = proto_util.readUShort(msdata);
            lvlNext = proto_util.readUShort(msdata);
            expNext = proto_util.readUShort(msdata);
            PCustomDataType.PKeyValue.readLoop(msdata, expAdd);
            PCustomDataType.PKeyValue.readLoop(msdata, goods);
        }

        public static int getCode()
        {
            return 825;
        }
    }

    /// <summary>
    /// 3_57 角色离线挂机奖励
    /// </summary>
    public class RoleOffHookRewardMsg_3_57 : BaseProto
    {
        public uint hookTime;
        public uint remainTime;
        public ushort lvl;
        public uint exp;
        public List<PCustomDataType.PKeyValue> goods;

        public RoleOffHookRewardMsg_3_57()
        {
            goods = new List<PCustomDataType.PKeyValue>();
        }

        /// <summary>
        /// A shorter layout than RoleOffHookInfoMsg_3_57: two uint times, a ushort lvl, a uint exp,
        /// then a single goods list.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            hookTime = proto_util.readUInt(msdata);
            remainTime = proto_util.readUInt(msdata);
            lvl = proto_util.readUShort(msdata);
            exp = proto_util.readUInt(msdata);
            PCustomDataType.PKeyValue.readLoop(msdata, goods);
        }

        /// <summary>
        /// This is the same value RoleOffHookInfoMsg_3_57.getCode returns, even though read
        /// consumes a different layout.
        /// </summary>
        public static int getCode()
        {
            return 825;
        }
    }

    /// <summary>
    /// 3_56 角色离线时间
    /// </summary>
    public class RoleOffHookTimeMsg_3_56 : BaseProto
    {
        public uint time;

        /// <summary>
        /// The message body is a single uint time.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            time = proto_util.readUInt(msdata);
        }

        public static int getCode()
        {
            return 824;
        }
    }
    /// <summary>
    /// 3_56 角色离线时间
    /// </summary>
    public class RoleOffHookUpdateMsg_3_56 : BaseProto
    {
        public PCustomDataType.PKeyValue time;

        /// <summary>
        /// time is a PKeyValue here, not the uint of RoleOffHookTimeMsg_3_56. It is created up
        /// front because read calls its read in place.
        /// </summary>
        public RoleOffHookUpdateMsg_3_56()
        {
            time = new PCustomDataType.PKeyValue();
        }

        public void read(MemoryStream msdata)
        {
            time.read(msdata);
        }

        /// <summary>
        /// Shares 824 with RoleOffHookTimeMsg_3_56, whose body is a uint rather than a key-value
        /// entry.
        /// </summary>
        public static int getCode()
        {
            return 824;
        }
    }

    /// <summary>
    /// 3_54  角色飞升
    /// </summary>
    public class RoleRebirthMsg_3_54 : BaseProto
    {
        public ushort code;

        /// <summary>
        /// The message body is only the status code.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
        }

        public static int getCode()
        {
            return 822;
        }
    }

    /// <summary>
    /// 3_54  角色学院提升
    /// </summary>
    public class RoleUpgradeCollegeLvlMsg_3_54 : BaseProto
    {
        public ushort code;
        public ushort collegeLvl;

        /// <summary>
        /// The status code is followed by a ushort collegeLvl.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            collegeLvl = proto_util.readUShort(msdata);
        }

        /// <summary>
        /// Shares 822 with RoleRebirthMsg_3_54, which reads only the status code and not
        /// collegeLvl.
        /// </summary>
        public static int getCode()
        {
            return 822;
        }
    }
}
