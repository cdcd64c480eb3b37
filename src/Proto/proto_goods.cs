/*
 * Decodes the goods messages: inventory contents and deletions for one storage area at a time,
 * replies to item actions such as use, sale, wear and store, and reward pop-ups. Each read takes
 * its fields in the exact order they arrive, so adding or moving one read shifts every later
 * field. Most replies carry only a ushort result code, and those that also return items append
 * PGoodsSimple entries to a list created with the object. getCode packs the two message numbers as
 * 5*256+n; for example, 5_3 gives 1283.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto
{
    /// <summary>
    /// 5_1 物品信息 (背包、身上、仓库…按 repos)
    /// </summary>
    public class GoodsInfoMsg_5_1 : BaseProto
    {
        public byte repos;
        public List<PCustomDataType.PGoods> goodsInfo = new List<PCustomDataType.PGoods>();

        public void read(MemoryStream msdata)
        {
            // repos is a single byte read before the goods, so one message describes the goods of
            // one storage area only.
            repos = proto_util.readUByte(msdata);
            PCustomDataType.PGoods.readLoop(msdata, goodsInfo);
        }

        public static int getCode()
        {
            return 1281;
        }
    }

    /// <summary>
    /// 5_3 使用物品
    /// </summary>
    public class GoodsUseMsg_5_3 : BaseProto
    {
        public ushort code;
        public uint id;
        public ushort restCount;
        public List<PCustomDataType.PGoodsSimple> rewardGoods = new List<PCustomDataType.PGoodsSimple>();

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            id = proto_util.readUInt(msdata);
            restCount = proto_util.readUShort(msdata);
            // read runs every step whatever code holds, so the reward loop is always parsed after
            // restCount.
            PCustomDataType.PGoodsSimple.readLoop(msdata, rewardGoods);
        }

        public static int getCode()
        {
            return 1283;
        }
    }

    /// <summary>
    /// 5_4 批量使用物品
    /// </summary>
    public class GoodsBatchUseMsg_5_4 : BaseProto
    {
        public ushort code;
        public uint id;
        public ushort restCount;
        public List<PCustomDataType.PGoodsSimple> rewardGoods = new List<PCustomDataType.PGoodsSimple>();

        public void read(MemoryStream msdata)
        {
            // The layout is the same as GoodsUseMsg_5_3: code, id, restCount, then reward goods.
            // Only the code number differs, 1284 against 1283.
            code = proto_util.readUShort(msdata);
            id = proto_util.readUInt(msdata);
            restCount = proto_util.readUShort(msdata);
            PCustomDataType.PGoodsSimple.readLoop(msdata, rewardGoods);
        }

        public static int getCode()
        {
            return 1284;
        }
    }

    /// <summary>
    /// 5_5 出售物品
    /// </summary>
    public class GoodsSaleMsg_5_5 : BaseProto
    {
        public ushort code;

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
        }

        public static int getCode()
        {
            return 1285;
        }
    }

    /// <summary>
    /// 5_8 合成物品
    /// </summary>
    public class GoodsCombineMsg_5_8 : BaseProto
    {
        public ushort code;

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
        }

        public static int getCode()
        {
            // 1288 is 5*256+8.
            return 1288;
        }
    }

    /// <summary>
    /// 5_12 快速购买
    /// </summary>
    public class GoodsBuyQuicklyMsg_5_12 : BaseProto
    {
        public ushort code;

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
        }

        public static int getCode()
        {
            return 1292;
        }
    }

    /// <summary>
    /// 5_16 开启格子
    /// </summary>
    public class GoodsOpenPosMsg_5_16 : BaseProto
    {
        public ushort code;
        public byte repos;
        public byte count;
        public uint bagCd;

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            repos = proto_util.readUByte(msdata);
            // count is a single byte, so it ranges from 0 to 255. bagCd, an unsigned int, is read
            // last.
            count = proto_util.readUByte(msdata);
            bagCd = proto_util.readUInt(msdata);
        }

        public static int getCode()
        {
            return 1296;
        }
    }

    /// <summary>
    /// 5_17 整理
    /// </summary>
    public class GoodsTidyMsg_5_17 : BaseProto
    {
        public ushort code;

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
        }

        public static int getCode()
        {
            return 1297;
        }
    }

    /// <summary>
    /// 5_20 星图装备操作
    /// </summary>
    public class GoodsConstellationActionMsg_5_20 : BaseProto
    {
        public ushort code;

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
        }

        public static int getCode()
        {
            return 1300;
        }
    }

    /// <summary>
    /// 5_21 奖励弹出
    /// </summary>
    public class GoodsRewardPopUpMsg_5_21 : BaseProto
    {
        public byte type;
        public List<PCustomDataType.PGoodsSimple> reward = new List<PCustomDataType.PGoodsSimple>();

        public void read(MemoryStream msdata)
        {
            // type is the only fixed field and comes before the reward entries.
            type = proto_util.readUByte(msdata);
            PCustomDataType.PGoodsSimple.readLoop(msdata, reward);
        }

        public static int getCode()
        {
            return 1301;
        }
    }

    /// <summary>
    /// 5_22 放入仓库
    /// </summary>
    public class GoodsPutinStoreMsg_5_22 : BaseProto
    {
        public ushort code;

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
        }

        public static int getCode()
        {
            return 1302;
        }
    }

    /// <summary>
    /// 5_23 取出仓库
    /// </summary>
    public class GoodsTakeoutStoreMsg_5_23 : BaseProto
    {
        public ushort code;

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
        }

        public static int getCode()
        {
            return 1303;
        }
    }

    /// <summary>
    /// 5_24 星图额外格子数
    /// </summary>
    public class GoodsConstellationExtraCountMsg_5_24 : BaseProto
    {
        public byte count;

        public void read(MemoryStream msdata)
        {
            // count is a byte, so the extra slot count ranges from 0 to 255.
            count = proto_util.readUByte(msdata);
        }

        public static int getCode()
        {
            return 1304;
        }
    }

    /// <summary>
    /// 5_25 打开自选礼包
    /// </summary>
    public class GoodsOpenAsOneWishGiftMsg_5_25 : BaseProto
    {
        public ushort code;

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
        }

        public static int getCode()
        {
            return 1305;
        }
    }

    /// <summary>
    /// 5_26 自选礼包内物品
    /// </summary>
    public class GoodsShowWishGiftGoodsMsg_5_26 : BaseProto
    {
        public ushort code;
        public byte num;
        public List<PCustomDataType.PGoodsSimple> list = new List<PCustomDataType.PGoodsSimple>();

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            // num is a separate byte read between code and the goods list, and read does not check
            // it against the number of entries read.
            num = proto_util.readUByte(msdata);
            PCustomDataType.PGoodsSimple.readLoop(msdata, list);
        }

        public static int getCode()
        {
            return 1306;
        }
    }

    /// <summary>
    /// 5_27 物品合成
    /// </summary>
    public class GoodsSynthetiseMsg_5_27 : BaseProto
    {
        public ushort code;
        public bool isSuccess;

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            // isSuccess is read after code, so a reply carries both a result code and a separate
            // success flag.
            isSuccess = proto_util.readBool(msdata);
        }

        public static int getCode()
        {
            return 1307;
        }
    }

    /// <summary>
    /// 5_28 获得宝物弹出
    /// </summary>
    public class GoodsTreasurePopUpMsg_5_28 : BaseProto
    {
        public byte type;
        public uint id;

        public void read(MemoryStream msdata)
        {
            type = proto_util.readUByte(msdata);
            // id follows the type byte and is read as an unsigned int, the same width as the item
            // ids in GoodsUseMsg_5_3.
            id = proto_util.readUInt(msdata);
        }

        public static int getCode()
        {
            return 1308;
        }
    }

    /// <summary>
    /// 5_29 守护续期
    /// </summary>
    public class GoodsRenewShouhuMsg_5_29 : BaseProto
    {
        public ushort code;
        public byte repos;
        public uint id;
        public uint expire;

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            repos = proto_util.readUByte(msdata);
            id = proto_util.readUInt(msdata);
            // expire is the last of four fixed fields, read after code, repos and id with no list
            // following.
            expire = proto_util.readUInt(msdata);
        }

        public static int getCode()
        {
            return 1309;
        }
    }

    /// <summary>
    /// 5_30 计算装备战力
    /// </summary>
    public class GoodsCalcFightMsg_5_30 : BaseProto
    {
        public ushort code;
        public List<PCustomDataType.PKeyValue> list = new List<PCustomDataType.PKeyValue>();

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            // The PKeyValue entries follow the result code directly, with nothing between them.
            PCustomDataType.PKeyValue.readLoop(msdata, list);
        }

        public static int getCode()
        {
            return 1310;
        }
    }

    /// <summary>
    /// 5_31 计算锻造战力
    /// </summary>
    public class GoodsCalcSmeltFightMsg_5_31 : BaseProto
    {
        public ushort code;
        public List<ulong> list = new List<ulong>();

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            // The values after the code are ulongs read by readLoopULong, unlike the PKeyValue
            // entries of 5_30.
            proto_util.readLoopULong(msdata, list);
        }

        public static int getCode()
        {
            return 1311;
        }
    }

    /// <summary>
    /// 5_32 绑定
    /// </summary>
    public class GoodsBindMsg_5_32 : BaseProto
    {
        public ushort code;

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
        }

        public static int getCode()
        {
            return 1312;
        }
    }

    /// <summary>
    /// 5_2 删除物品 (按 repos)
    /// </summary>
    public class GoodsDeleteMsg_5_2 : BaseProto
    {
        public byte repos;
        public List<uint> id = new List<uint>();

        public void read(MemoryStream msdata)
        {
            repos = proto_util.readUByte(msdata);
            // The deleted ids are uints, the same width as id in GoodsUseMsg_5_3, and all belong
            // to the one area named by repos.
            proto_util.readLoopUInt(msdata, id);
        }

        public static int getCode()
        {
            // 1282 is 5*256+2. Each getCode returns a constant, so the class's place in the file
            // does not affect its number.
            return 1282;
        }
    }

    /// <summary>
    /// 5_6 穿戴装备
    /// </summary>
    public class GoodsPutonMsg_5_6 : BaseProto
    {
        public ushort code;

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
        }

        public static int getCode()
        {
            // 1286 is 5*256+6, and 1287 below is 5*256+7.
            return 1286;
        }
    }

    /// <summary>
    /// 5_7 卸下装备
    /// </summary>
    public class GoodsTakeoffMsg_5_7 : BaseProto
    {
        public ushort code;

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
        }

        public static int getCode()
        {
            return 1287;
        }
    }
}
