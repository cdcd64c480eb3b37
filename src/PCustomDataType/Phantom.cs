/*
 * Declares message classes that turn a received byte stream into typed fields. Each class's read
 * pulls values from a MemoryStream in a fixed order, using proto_util primitives and the readLoop
 * helpers of the element types. The stream's position is the only state the reads share: every
 * read moves it forward for the next, so reading more or fewer values than the sender wrote
 * misaligns every later field. Each getCode value equals the first number after the underscore
 * times 256 plus the second, so GoodsSendGetMsg_78_2 returns 78 × 256 + 2 = 19970.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;
using PCustomDataType;
namespace PCustomDataType{
}
namespace Proto{
public class GoodsSendGetMsg_78_2 : BaseProto {
        public ushort code;
        public byte type;
        public byte id;
        /// <summary>
        /// Reads the 16-bit code first, then two single bytes, and the order must match what the
        /// sender writes.
        /// </summary>
        public void read(MemoryStream msdata){
            this.code = proto_util.readUShort(msdata);
            this.type = proto_util.readUByte(msdata);
            this.id = proto_util.readUByte(msdata);
        }
        /// <summary>
        /// Static, so a caller can get the identifier from the type alone without an instance or a
        /// read.
        /// </summary>
        public static int getCode(){
            return 19970;
        }
}
public class GoodsSendInfoMsg_78_1 : BaseProto {
        public byte type;
        /// <summary>
        /// Created with the object, so readLoop always gets a list rather than null, even on an
        /// instance that is never read.
        /// </summary>
        public List<PKeyValue> list = new List<PKeyValue> ();
        public void read(MemoryStream msdata){
            this.type = proto_util.readUByte(msdata);
            // The type byte has to be consumed first, because readLoop starts wherever the stream
            // position stands.
            PKeyValue.readLoop(msdata, this.list);
        }
        public static int getCode(){
            return 19969;
        }
}
public class GoodsSendMaterialGetMsg_78_4 : BaseProto {
        public ushort code;
        public byte type;
        public byte id;
        /// <summary>
        /// Same three fields in the same order as GoodsSendGetMsg_78_2, so only the getCode value,
        /// 19972 against 19970, tells the two layouts apart.
        /// </summary>
        public void read(MemoryStream msdata){
            this.code = proto_util.readUShort(msdata);
            this.type = proto_util.readUByte(msdata);
            this.id = proto_util.readUByte(msdata);
        }
        public static int getCode(){
            return 19972;
        }
}
public class GoodsSendMaterialInfoMsg_78_3 : BaseProto {
        public List<PMaterialBack> info = new List<PMaterialBack> ();
        public void read(MemoryStream msdata){
            // The whole body is one PMaterialBack sequence, with nothing read before or after it.
            PMaterialBack.readLoop(msdata, this.info);
        }
        public static int getCode(){
            return 19971;
        }
}
public class DivineDivineMsg_79_2 : BaseProto {
        public ushort code;
        public List<PDivineItem> reward = new List<PDivineItem> ();
        public List<PGoodsSimple> grandReward = new List<PGoodsSimple> ();
        /// <summary>
        /// Two lists of different element types follow the code back to back, so the PGoodsSimple
        /// list can be parsed only after PDivineItem.readLoop has consumed exactly the first.
        /// </summary>
        public void read(MemoryStream msdata){
            this.code = proto_util.readUShort(msdata);
            PDivineItem.readLoop(msdata, this.reward);
            PGoodsSimple.readLoop(msdata, this.grandReward);
        }
        public static int getCode(){
            return 20226;
        }
}
public class DivineDrawGoldRouletteMsg_79_6 : BaseProto {
        public ushort code;
        public uint id;
        public byte n;
        public ushort freeTimes;
        public ushort firstTimes;
        public ushort times;
        public uint multi;
        public uint pool;
        public List<PGoodsSimple> reward = new List<PGoodsSimple> ();
        public List<PGoodsSimple> grandReward = new List<PGoodsSimple> ();
        public List<PGoodsSimple> blessReward = new List<PGoodsSimple> ();
        public List<PGoldRouletteLog> lastWinner = new List<PGoldRouletteLog> ();
        public List<PGoldRouletteLog> logList = new List<PGoldRouletteLog> ();
        /// <summary>
        /// Reads eight scalars (a ushort, a uint, a byte, three ushorts, two uints) and then five
        /// lists. Reward, grandReward and blessReward share one element type, so swapping any two
        /// of those reads would still parse but would put items in the wrong field.
        /// </summary>
        public void read(MemoryStream msdata){
            this.code = proto_util.readUShort(msdata);
            this.id = proto_util.readUInt(msdata);
            // n is a single byte between two wider reads, and reading it at any other width would
            // shift multi and pool.
            this.n = proto_util.readUByte(msdata);
            this.freeTimes = proto_util.readUShort(msdata);
            this.firstTimes = proto_util.readUShort(msdata);
            this.times = proto_util.readUShort(msdata);
            this.multi = proto_util.readUInt(msdata);
            this.pool = proto_util.readUInt(msdata);
            PGoodsSimple.readLoop(msdata, this.reward);
            PGoodsSimple.readLoop(msdata, this.grandReward);
            PGoodsSimple.readLoop(msdata, this.blessReward);
            PGoldRouletteLog.readLoop(msdata, this.lastWinner);
            PGoldRouletteLog.readLoop(msdata, this.logList);
        }
        public static int getCode(){
            return 20230;
        }
}
public class DivineGoldRouletteInfoMsg_79_5 : BaseProto {
        public List<PGoldRoulette> list = new List<PGoldRoulette> ();
        public void read(MemoryStream msdata){
            // The body holds only the PGoldRoulette sequence.
            PGoldRoulette.readLoop(msdata, this.list);
        }
        public static int getCode(){
            return 20229;
        }
}
public class DivineGoldRouletteTimesMsg_79_7 : BaseProto {
        public List<PGoldRouletteTimes> list = new List<PGoldRouletteTimes> ();
        public void read(MemoryStream msdata){
            // As with DivineGoldRouletteInfoMsg_79_5, one sequence is the whole body, here of
            // PGoldRouletteTimes.
            PGoldRouletteTimes.readLoop(msdata, this.list);
        }
        public static int getCode(){
            return 20231;
        }
}
public class DivineInfoMsg_79_1 : BaseProto {
        public uint bonousPool;
        public List<PDivineItem> itemList = new List<PDivineItem> ();
        public List<PDivineLog> lastWinner = new List<PDivineLog> ();
        public List<PDivineLog> logList = new List<PDivineLog> ();
        public byte freeRefreshCount;
        public ushort refreshCount;
        /// <summary>
        /// Unlike the other divine readers, two scalars come after the lists, so freeRefreshCount
        /// and refreshCount are read only once all three lists are fully consumed.
        /// </summary>
        public void read(MemoryStream msdata){
            this.bonousPool = proto_util.readUInt(msdata);
            PDivineItem.readLoop(msdata, this.itemList);
            PDivineLog.readLoop(msdata, this.lastWinner);
            PDivineLog.readLoop(msdata, this.logList);
            this.freeRefreshCount = proto_util.readUByte(msdata);
            this.refreshCount = proto_util.readUShort(msdata);
        }
        public static int getCode(){
            return 20225;
        }
}
public class DivineRefreshMsg_79_3 : BaseProto {
        public ushort code;
        public List<PDivineItem> itemList = new List<PDivineItem> ();
        public byte freeRefreshCount;
        public ushort refreshCount;
        /// <summary>
        /// Ends with the same byte-then-ushort pair as DivineInfoMsg_79_1, but starts with code and
        /// carries one list.
        /// </summary>
        public void read(MemoryStream msdata){
            this.code = proto_util.readUShort(msdata);
            PDivineItem.readLoop(msdata, this.itemList);
            this.freeRefreshCount = proto_util.readUByte(msdata);
            this.refreshCount = proto_util.readUShort(msdata);
        }
        public static int getCode(){
            return 20227;
        }
}
public class DivineResetMsg_79_4 : BaseProto {
        public ushort code;
        public List<PDivineItem> itemList = new List<PDivineItem> ();
        public void read(MemoryStream msdata){
            // The layout of DivineRefreshMsg_79_3 without its trailing byte and ushort.
            this.code = proto_util.readUShort(msdata);
            PDivineItem.readLoop(msdata, this.itemList);
        }
        public static int getCode(){
            return 20228;
        }
}
public class DungeonActivateCityMsg_8_19 : BaseProto {
        public ushort code;
        public uint cityid;
        public void read(MemoryStream msdata){
            this.code = proto_util.readUShort(msdata);
            // cityid is read as a 32-bit unsigned value right after the 16-bit code.
            this.cityid = proto_util.readUInt(msdata);
        }
        public static int getCode(){
            return 2067;
        }
}
public class DungeonAllstarsInfoMsg_8_28 : BaseProto {
        public List<PAllstarInfo> info = new List<PAllstarInfo> ();
        public void read(MemoryStream msdata){
            PAllstarInfo.readLoop(msdata, this.info);
        }
        public static int getCode(){
            return 2076;
        }
}
public class DungeonBatchMopUpMsg_8_65 : BaseProto {
        public ushort code;
        public List<PDungeonReward> reward = new List<PDungeonReward> ();
        public List<PGoodsSimple> extraReward = new List<PGoodsSimple> ();
        public void read(MemoryStream msdata){
            this.code = proto_util.readUShort(msdata);
            // The element types differ: reward is read through PDungeonReward and extraReward
            // through PGoodsSimple.
            PDungeonReward.readLoop(msdata, this.reward);
            PGoodsSimple.readLoop(msdata, this.extraReward);
        }
        public static int getCode(){
            return 2113;
        }
}
public class DungeonDefendGuildEnterMsg_8_35 : BaseProto {
        public ushort code;
        public List<PRobot> list = new List<PRobot> ();
        public void read(MemoryStream msdata){
            // When IsChecksumValid reports false, read returns before assigning anything, so code
            // stays at its default 0 and list stays empty.
            if (!proto_util.IsChecksumValid (msdata)){
                return;
            }
            this.code = proto_util.readUShort(msdata);
            PRobot.readLoop(msdata, this.list);
        }
        public static int getCode(){
            return 2083;
        }
}
public class DungeonDefendGuildInfoMsg_8_33 : BaseProto {
        public byte useTimes;
        public byte totalTimes;
        public void read(MemoryStream msdata){
            // Two bytes in order, each holding 0 to 255.
            this.useTimes = proto_util.readUByte(msdata);
            this.totalTimes = proto_util.readUByte(msdata);
        }
        public static int getCode(){
            return 2081;
        }
}
public class DungeonDefendGuildTeammateListMsg_8_34 : BaseProto {
        public ushort code;
        public byte page;
        public byte pageSum;
        public List<PDefendTeammate> list = new List<PDefendTeammate> ();
        public void read(MemoryStream msdata){
            // page and pageSum are single bytes, read before that page's PDefendTeammate list.
            this.code = proto_util.readUShort(msdata);
            this.page = proto_util.readUByte(msdata);
            this.pageSum = proto_util.readUByte(msdata);
            PDefendTeammate.readLoop(msdata, this.list);
        }
        public static int getCode(){
            return 2082;
        }
}
public class DungeonDeletePublicDropMsg_8_62 : BaseProto {
        public ulong ownerId;
        public List<uint> list = new List<uint> ();
        public void read(MemoryStream msdata){
            // ownerId is the only 64-bit field in these messages. It is followed by a list of
            // plain uint values, read through proto_util.readLoopUInt rather than an element
            // type's readLoop.
            this.ownerId = proto_util.readULong(msdata);
            proto_util.readLoopUInt(msdata, this.list);
        }
        public static int getCode(){
            return 2110;
        }
}
public class DungeonDungeonCountMsg_8_13 : BaseProto {
        public ushort normalRemain;
        public ushort superRemain;
        public ushort hardRemain;
        public void read(MemoryStream msdata){
            // Three ushorts in a fixed order, and since all share one width, a reordering would
            // parse but exchange the values.
            this.normalRemain = proto_util.readUShort(msdata);
            this.superRemain = proto_util.readUShort(msdata);
            this.hardRemain = proto_util.readUShort(msdata);
        }
        public static int getCode(){
            return 2061;
        }
}
public class DungeonEnergyInfoMsg_8_40 : BaseProto {
        public ushort energy;
        public void read(MemoryStream msdata){
            this.energy = proto_util.readUShort(msdata);
        }
        public static int getCode(){
            return 2088;
        }
}
public class DungeonExplorationMsg_8_30 : BaseProto {
        public byte enterCounter;
        public uint price;
        public ushort coolTime;
        /// <summary>
        /// A list of single bytes, read by readLoopUByte after the three scalars.
        /// </summary>
        public List<byte> id = new List<byte> ();
        public void read(MemoryStream msdata){
            this.enterCounter = proto_util.readUByte(msdata);
            this.price = proto_util.readUInt(msdata);
            this.coolTime = proto_util.readUShort(msdata);
            proto_util.readLoopUByte(msdata, this.id);
        }
        public static int getCode(){
            return 2078;
        }
}
public class DungeonExtRewardFetchMsg_8_9 : BaseProto {
        public ushort code;
        public void read(MemoryStream msdata){
            // The body is only the 16-bit code.
            this.code = proto_util.readUShort(msdata);
        }
        public static int getCode(){
            return 2057;
        }
}
public class DungeonGetAllstarsRewardMsg_8_26 : BaseProto {
        public ushort code;
        public uint groupid;
        public byte type;
        public void read(MemoryStream msdata){
            // groupid is read as a uint between the ushort code and the byte type.
            this.code = proto_util.readUShort(msdata);
            this.groupid = proto_util.readUInt(msdata);
            this.type = proto_util.readUByte(msdata);
        }
        public static int getCode(){
            return 2074;
        }
}
public class DungeonGetDungeonRewardMsg_8_24 : BaseProto {
        public ushort code;
        public uint exp;
        public uint gold;
        public List<PGoodsSimple> goods = new List<PGoodsSimple> ();
        public void read(MemoryStream msdata){
            // exp and gold are both uint, so swapping their reads would parse fine but exchange
            // the two values.
            this.code = proto_util.readUShort(msdata);
            this.exp = proto_util.readUInt(msdata);
            this.gold = proto_util.readUInt(msdata);
            PGoodsSimple.readLoop(msdata, this.goods);
        }
        public static int getCode(){
            return 2072;
        }
}
public class DungeonGetMopUpRewardMsg_8_16 : BaseProto {
        public ushort code;
        public uint mapid;
        public byte multiple;
        public List<PDungeonReward> reward = new List<PDungeonReward> ();
        public void read(MemoryStream msdata){
            this.code = proto_util.readUShort(msdata);
            this.mapid = proto_util.readUInt(msdata);
            // multiple is one byte between mapid and the reward list.
            this.multiple = proto_util.readUByte(msdata);
            PDungeonReward.readLoop(msdata, this.reward);
        }
        public static int getCode(){
            // Module 8 gives a base of 8 × 256 = 2048, and adding 16 gives 2064.
            return 2064;
        }
}
}
