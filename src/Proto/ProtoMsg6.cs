/*
 * Decodes server messages for modules 60 and 61 from a MemoryStream into public fields. Each class
 * pairs a static getCode with a read method. getCode packs the module number into the high byte
 * and the sub-id into the low byte. read pulls values from the stream's current position and
 * passes repeated structures to the matching readLoop helper. Each read moves the shared stream
 * position forward, so the order of calls inside a read method is the body layout and must not be
 * rearranged.
 */
using System;
using System.IO;
using System.Collections.Generic;

namespace Proto {

public class BossContendRobotMsg_60_4 : BaseProto
{
    /// <summary>
    /// Starts empty and non-null so read can hand it straight to readLoop, which fills it with the
    /// decoded robot entries.
    /// </summary>
    public List<PCustomDataType.PRobot> robot = new List<PCustomDataType.PRobot>();

    public static int getCode()
    {
        // (60 << 8) | 4 is 15360 + 4 = 15364. ZifuFinishRefineMsg_60_4.getCode returns the same
        // value, so code-based lookup alone cannot tell these two classes apart.
        return (60 << 8) | 4;
    }

    public void read(MemoryStream msdata)
    {
        // The body is only the repeated robot list, with no scalar fields read before it.
        PCustomDataType.PRobot.readLoop(msdata, this.robot);
    }
};

public class ZifuAttackListMsg_60_8 : BaseProto
{
    public byte attackNum = 0;
    public byte attackMax = 0;
    public List<PCustomDataType.PZifuAttack> list = new List<PCustomDataType.PZifuAttack>();

    public static int getCode()
    {
        return (60 << 8) | 8;
    }

    public void read(MemoryStream msdata)
    {
        // Both counters are read before the list. Reading them in the other order would swap their
        // values, and dropping one would shift the list start.
        this.attackNum = proto_util.readUByte(msdata);
        this.attackMax = proto_util.readUByte(msdata);
        PCustomDataType.PZifuAttack.readLoop(msdata, this.list);
    }
};

public class ZifuAttackMsg_60_10 : BaseProto
{
    public ushort code = 0;
    public string name = String.Empty;
    public byte job = 0;
    public ushort lvl = 0;
    public List<PCustomDataType.PTrumpSetInfo> trumpList = new List<PCustomDataType.PTrumpSetInfo>();

    public static int getCode()
    {
        return (60 << 8) | 10;
    }

    public void read(MemoryStream msdata)
    {
        // The order is code, name, job, lvl, then the trump set list. How far readString advances
        // decides where job starts, so any change to the string encoding moves every later field.
        this.code = proto_util.readUShort(msdata);
        this.name = proto_util.readString(msdata);
        this.job = proto_util.readUByte(msdata);
        this.lvl = proto_util.readUShort(msdata);
        PCustomDataType.PTrumpSetInfo.readLoop(msdata, this.trumpList);
    }
};

public class ZifuAttackResultMsg_60_11 : BaseProto
{
    public byte result = 0;
    public List<PCustomDataType.PGoodsSimple> reward = new List<PCustomDataType.PGoodsSimple>();

    public static int getCode()
    {
        return (60 << 8) | 11;
    }

    public void read(MemoryStream msdata)
    {
        // result is read before the reward list, so the list starts right after that single
        // byte-sized field.
        this.result = proto_util.readUByte(msdata);
        PCustomDataType.PGoodsSimple.readLoop(msdata, this.reward);
    }
};

public class ZifuBuyAttackNumMsg_60_14 : BaseProto
{
    public ushort code = 0;
    public byte attackMax = 0;

    public static int getCode()
    {
        return (60 << 8) | 14;
    }

    public void read(MemoryStream msdata)
    {
        // Two scalars and no list. code comes first here, as in most replies in this file.
        this.code = proto_util.readUShort(msdata);
        this.attackMax = proto_util.readUByte(msdata);
    }
};

public class ZifuFinishRefineMsg_60_4 : BaseProto
{
    public ushort code = 0;
    public byte state = 0;

    public static int getCode()
    {
        // Evaluates to 15364, the same value as BossContendRobotMsg_60_4.getCode.
        return (60 << 8) | 4;
    }

    public void read(MemoryStream msdata)
    {
        this.code = proto_util.readUShort(msdata);
        this.state = proto_util.readUByte(msdata);
    }
};

public class ZifuGetRewardMsg_60_5 : BaseProto
{
    public ushort code = 0;
    public uint expReward = 0;
    public uint goldReward = 0;
    public List<PCustomDataType.PGoodsSimple> goods = new List<PCustomDataType.PGoodsSimple>();

    public static int getCode()
    {
        return (60 << 8) | 5;
    }

    public void read(MemoryStream msdata)
    {
        // The two uint rewards are read between code and the goods list, in the order declared.
        this.code = proto_util.readUShort(msdata);
        this.expReward = proto_util.readUInt(msdata);
        this.goldReward = proto_util.readUInt(msdata);
        PCustomDataType.PGoodsSimple.readLoop(msdata, this.goods);
    }
};

public class ZifuInfoMsg_60_1 : BaseProto
{
    public ushort code = 0;
    public ushort lvl = 0;
    public uint exp = 0;
    public byte state = 0;
    public uint expReward = 0;
    public uint goldReward = 0;
    public byte refineNum = 0;
    public byte refineMax = 0;
    public byte attackNum = 0;
    public byte attackMax = 0;
    public ushort refreshCost = 0;
    public List<PCustomDataType.PZifuPos> posList = new List<PCustomDataType.PZifuPos>();

    public static int getCode()
    {
        // (60 << 8) | 1 gives 15361. Because every sub-id here is below 256, the OR gives the same
        // result as adding the sub-id to module * 256.
        return (60 << 8) | 1;
    }

    public void read(MemoryStream msdata)
    {
        // Eleven scalars are read in declared order, ending with refreshCost, before the position
        // list. Changing the reader for one of them, such as lvl from readUShort to readUInt,
        // would misalign every value after it.
        this.code = proto_util.readUShort(msdata);
        this.lvl = proto_util.readUShort(msdata);
        this.exp = proto_util.readUInt(msdata);
        this.state = proto_util.readUByte(msdata);
        this.expReward = proto_util.readUInt(msdata);
        this.goldReward = proto_util.readUInt(msdata);
        this.refineNum = proto_util.readUByte(msdata);
        this.refineMax = proto_util.readUByte(msdata);
        this.attackNum = proto_util.readUByte(msdata);
        this.attackMax = proto_util.readUByte(msdata);
        this.refreshCost = proto_util.readUShort(msdata);
        PCustomDataType.PZifuPos.readLoop(msdata, this.posList);
    }
};

public class ZifuLogInfoMsg_60_12 : BaseProto
{
    public byte type = 0;
    public byte page = 0;
    public byte pageSum = 0;
    public List<PCustomDataType.PZifuLog> info = new List<PCustomDataType.PZifuLog>();

    public static int getCode()
    {
        return (60 << 8) | 12;
    }

    public void read(MemoryStream msdata)
    {
        // type, page and pageSum come before the log entries. pageSum is taken as sent, with no
        // check against page.
        this.type = proto_util.readUByte(msdata);
        this.page = proto_util.readUByte(msdata);
        this.pageSum = proto_util.readUByte(msdata);
        PCustomDataType.PZifuLog.readLoop(msdata, this.info);
    }
};

public class ZifuLogStateMsg_60_13 : BaseProto
{

    public static int getCode()
    {
        return (60 << 8) | 13;
    }

    /// <summary>
    /// This message has no body. read leaves the stream position unchanged, and the code alone
    /// carries the meaning.
    /// </summary>
    public void read(MemoryStream msdata)
    {
    }
};

public class ZifuRefineMsg_60_3 : BaseProto
{
    public ushort code = 0;
    public byte state = 0;
    public ushort remainTime = 0;
    public byte refineNum = 0;
    public ushort refreshCost = 0;

    public static int getCode()
    {
        return (60 << 8) | 3;
    }

    public void read(MemoryStream msdata)
    {
        // Five scalars and no list. remainTime and refreshCost use readUShort, while state and
        // refineNum use readUByte.
        this.code = proto_util.readUShort(msdata);
        this.state = proto_util.readUByte(msdata);
        this.remainTime = proto_util.readUShort(msdata);
        this.refineNum = proto_util.readUByte(msdata);
        this.refreshCost = proto_util.readUShort(msdata);
    }
};

public class ZifuRefreshAttackListMsg_60_9 : BaseProto
{
    public ushort code = 0;
    public List<PCustomDataType.PZifuAttack> list = new List<PCustomDataType.PZifuAttack>();

    public static int getCode()
    {
        return (60 << 8) | 9;
    }

    public void read(MemoryStream msdata)
    {
        // code comes before the attack list. The list layout is the same one
        // ZifuAttackListMsg_60_8 reads after its two counters.
        this.code = proto_util.readUShort(msdata);
        PCustomDataType.PZifuAttack.readLoop(msdata, this.list);
    }
};

public class ZifuRefreshPosMsg_60_6 : BaseProto
{
    public ushort code = 0;
    public ushort refreshCost = 0;
    public List<PCustomDataType.PZifuPos> posList = new List<PCustomDataType.PZifuPos>();

    public static int getCode()
    {
        return (60 << 8) | 6;
    }

    public void read(MemoryStream msdata)
    {
        // refreshCost is read before the position list, matching the same pair of fields at the
        // end of ZifuInfoMsg_60_1.
        this.code = proto_util.readUShort(msdata);
        this.refreshCost = proto_util.readUShort(msdata);
        PCustomDataType.PZifuPos.readLoop(msdata, this.posList);
    }
};

public class ZifuStateMsg_60_2 : BaseProto
{
    public byte state = 0;
    public ushort remainTime = 0;

    public static int getCode()
    {
        return (60 << 8) | 2;
    }

    public void read(MemoryStream msdata)
    {
        // state is read before remainTime. This is the same sequence ZifuRefineMsg_60_3 reads
        // after its code.
        this.state = proto_util.readUByte(msdata);
        this.remainTime = proto_util.readUShort(msdata);
    }
};

public class ZifuUnlockPosMsg_60_7 : BaseProto
{
    public ushort code = 0;
    public List<PCustomDataType.PZifuPos> posList = new List<PCustomDataType.PZifuPos>();

    public static int getCode()
    {
        return (60 << 8) | 7;
    }

    public void read(MemoryStream msdata)
    {
        // Only code precedes the position list here. There is no refreshCost, unlike in
        // ZifuRefreshPosMsg_60_6.
        this.code = proto_util.readUShort(msdata);
        PCustomDataType.PZifuPos.readLoop(msdata, this.posList);
    }
};

public class MarryAddGoldMsg_61_39 : BaseProto
{
    public uint gold = 0;

    public static int getCode()
    {
        // 61 << 8 is 15616, and OR with 39 gives 15655.
        return (61 << 8) | 39;
    }

    public void read(MemoryStream msdata)
    {
        this.gold = proto_util.readUInt(msdata);
    }
};

public class MarryAnwserRequestMsg_61_3 : BaseProto
{
    public ushort code = 0;
    public ulong roleId = 0;

    public static int getCode()
    {
        return (61 << 8) | 3;
    }

    public void read(MemoryStream msdata)
    {
        this.code = proto_util.readUShort(msdata);
        // roleId is the only readULong in this file and follows code.
        this.roleId = proto_util.readULong(msdata);
    }
};

public class MarryApplyListMsg_61_18 : BaseProto
{
    public List<PCustomDataType.PMarryPray> list = new List<PCustomDataType.PMarryPray>();

    public static int getCode()
    {
        return (61 << 8) | 18;
    }

    public void read(MemoryStream msdata)
    {
        PCustomDataType.PMarryPray.readLoop(msdata, this.list);
    }
};

public class MarryCancelOrderMsg_61_16 : BaseProto
{
    public ushort code = 0;

    public static int getCode()
    {
        return (61 << 8) | 16;
    }

    public void read(MemoryStream msdata)
    {
        this.code = proto_util.readUShort(msdata);
    }
};

public class MarryCandyPriceInfoMsg_61_35 : BaseProto
{
    public byte totalTimes = 0;
    public byte useTimes = 0;
    public uint price = 0;

    public static int getCode()
    {
        return (61 << 8) | 35;
    }

    public void read(MemoryStream msdata)
    {
        // totalTimes is read before useTimes, and price is a uint. MarryFireworksInfoMsg_61_37
        // uses the reverse count order and a ushort price, so the two readers cannot be merged.
        this.totalTimes = proto_util.readUByte(msdata);
        this.useTimes = proto_util.readUByte(msdata);
        this.price = proto_util.readUInt(msdata);
    }
};

public class MarryDivorceMsg_61_2 : BaseProto
{
    public ushort code = 0;

    public static int getCode()
    {
        return (61 << 8) | 2;
    }

    public void read(MemoryStream msdata)
    {
        this.code = proto_util.readUShort(msdata);
    }
};

public class MarryFireworksEffectMsg_61_33 : BaseProto
{
    public ushort x = 0;
    public ushort y = 0;

    public static int getCode()
    {
        return (61 << 8) | 33;
    }

    public void read(MemoryStream msdata)
    {
        // x is read before y. Both are ushort coordinates taken as sent.
        this.x = proto_util.readUShort(msdata);
        this.y = proto_util.readUShort(msdata);
    }
};

public class MarryFireworksInfoMsg_61_37 : BaseProto
{
    public byte useTimes = 0;
    public byte totalTimes = 0;
    public ushort price = 0;

    public static int getCode()
    {
        return (61 << 8) | 37;
    }

    public void read(MemoryStream msdata)
    {
        // useTimes comes first here, the reverse of MarryCandyPriceInfoMsg_61_35, and price is
        // read with readUShort.
        this.useTimes = proto_util.readUByte(msdata);
        this.totalTimes = proto_util.readUByte(msdata);
        this.price = proto_util.readUShort(msdata);
    }
};

public class MarryGetPartyRankRewardMsg_61_46 : BaseProto
{
    public ushort code = 0;
    public uint id = 0;

    public static int getCode()
    {
        return (61 << 8) | 46;
    }

    public void read(MemoryStream msdata)
    {
        this.code = proto_util.readUShort(msdata);
        // code comes before id. id is a uint, matching the element type of the list in
        // MarryGotPartyRankRewardIdsMsg_61_47.
        this.id = proto_util.readUInt(msdata);
    }
};

public class MarryGotPartyRankRewardIdsMsg_61_47 : BaseProto
{
    public List<uint> ids = new List<uint>();

    public static int getCode()
    {
        return (61 << 8) | 47;
    }

    public void read(MemoryStream msdata)
    {
        // Plain uint elements are read through proto_util.readLoopUInt instead of a
        // PCustomDataType structure reader.
        proto_util.readLoopUInt(msdata, this.ids);
    }
};

public class MarryGuestListMsg_61_17 : BaseProto
{
    public byte inviteNum = 0;
    public byte enterNum = 0;
    public byte loveInviteNum = 0;
    public byte loveEnterNum = 0;
    public List<PCustomDataType.PMarryGuest> list = new List<PCustomDataType.PMarryGuest>();

    public static int getCode()
    {
        return (61 << 8) | 17;
    }

    public void read(MemoryStream msdata)
    {
        // Four counters are read, invite then enter for the regular pair and then for the love
        // pair, before the guest list.
        this.inviteNum = proto_util.readUByte(msdata);
        this.enterNum = proto_util.readUByte(msdata);
        this.loveInviteNum = proto_util.readUByte(msdata);
        this.loveEnterNum = proto_util.readUByte(msdata);
        PCustomDataType.PMarryGuest.readLoop(msdata, this.list);
    }
};

public class MarryHasOrderListMsg_61_22 : BaseProto
{
    public List<PCustomDataType.POrderParty> partyList = new List<PCustomDataType.POrderParty>();

    public static int getCode()
    {
        return (61 << 8) | 22;
    }

    public void read(MemoryStream msdata)
    {
        // The body is only the repeated order list, read starting at the stream's current
        // position.
        PCustomDataType.POrderParty.readLoop(msdata, this.partyList);
    }
};

}
