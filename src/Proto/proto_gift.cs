using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
  /// <summary>
  /// The seven-day event: the days since the server opened, the targets and their progress, the daily rewards.
  /// </summary>
  public class GiftSevenDayAchieveMsg_29_63 : BaseProto
  {
    public byte openDays;
    public List<PAchieve> list = new List<PAchieve>();
    public List<PSevenDayDailyReward> dailyReward = new List<PSevenDayDailyReward>();

    public static int getCode()
    {
      // 29 * 256 + 63 = 7487.
      return 7487;
    }

    public void read(MemoryStream msdata)
    {
      openDays = proto_util.readUByte(msdata);
      PAchieve.readLoop(msdata, list);
      PSevenDayDailyReward.readLoop(msdata, dailyReward);
    }
  }

  /// <summary>
  /// Result of taking a seven-day target's reward: its code and the target id.
  /// </summary>
  public class GiftGetSevenDayRewardMsg_29_64 : BaseProto
  {
    public ushort code;
    public ushort id;

    public static int getCode()
    {
      // 29 * 256 + 64 = 7488.
      return 7488;
    }

    public void read(MemoryStream msdata)
    {
      code = proto_util.readUShort(msdata);
      id = proto_util.readUShort(msdata);
    }
  }

  /// <summary>
  /// A seven-day target's progress: its day and kind, the progress and the ids that can be taken.
  /// </summary>
  public class GiftSevenDayUpdateMsg_29_65 : BaseProto
  {
    public byte type;
    public byte subtype;
    public uint n;
    public List<uint> doList = new List<uint>();

    public static int getCode()
    {
      // 29 * 256 + 65 = 7489.
      return 7489;
    }

    public void read(MemoryStream msdata)
    {
      type = proto_util.readUByte(msdata);
      subtype = proto_util.readUByte(msdata);
      n = proto_util.readUInt(msdata);
      proto_util.readLoopUInt(msdata, doList);
    }
  }

  /// <summary>
  /// Result of taking a seven-day daily reward: its code and the day.
  /// </summary>
  public class GiftGetSevenDayDailyRewardMsg_29_66 : BaseProto
  {
    public ushort code;
    public byte days;

    public static int getCode()
    {
      // 29 * 256 + 66 = 7490.
      return 7490;
    }

    public void read(MemoryStream msdata)
    {
      code = proto_util.readUShort(msdata);
      days = proto_util.readUByte(msdata);
    }
  }

  /// <summary>
  /// A seven-day daily reward's progress: the day, the progress and its state.
  /// </summary>
  public class GiftSevenDayDailyRewardUpdateMsg_29_67 : BaseProto
  {
    public byte day;
    public uint n;
    public byte rewardState;

    public static int getCode()
    {
      // 29 * 256 + 67 = 7491.
      return 7491;
    }

    public void read(MemoryStream msdata)
    {
      day = proto_util.readUByte(msdata);
      n = proto_util.readUInt(msdata);
      rewardState = proto_util.readUByte(msdata);
    }
  }

  /// <summary>
  /// The hundred-diamond gifts on offer.
  /// </summary>
  public class GiftHundredInfoMsg_29_91 : BaseProto
  {
    public List<PHundredGift> list = new List<PHundredGift>();

    public static int getCode()
    {
      // 29 * 256 + 91 = 7515.
      return 7515;
    }

    public void read(MemoryStream msdata)
    {
      PHundredGift.readLoop(msdata, list);
    }
  }

  /// <summary>
  /// Result of buying a hundred-diamond gift: its code and the gift id.
  /// </summary>
  public class GiftBuyHundredMsg_29_92 : BaseProto
  {
    public ushort code;
    public uint id;

    public static int getCode()
    {
      // 29 * 256 + 92 = 7516.
      return 7516;
    }

    public void read(MemoryStream msdata)
    {
      code = proto_util.readUShort(msdata);
      id = proto_util.readUInt(msdata);
    }
  }

  /// <summary>
  /// The storm-day targets.
  /// </summary>
  public class GiftStormDayInfoMsg_29_93 : BaseProto
  {
    public List<PStormDay> list = new List<PStormDay>();

    public static int getCode()
    {
      // 29 * 256 + 93 = 7517.
      return 7517;
    }

    public void read(MemoryStream msdata)
    {
      PStormDay.readLoop(msdata, list);
    }
  }

  /// <summary>
  /// Result of taking a storm-day tier: its code, the target and the tier.
  /// </summary>
  public class GiftGetStormDayRewardMsg_29_94 : BaseProto
  {
    public ushort code;
    public uint id;
    public byte index;

    public static int getCode()
    {
      // 29 * 256 + 94 = 7518.
      return 7518;
    }

    public void read(MemoryStream msdata)
    {
      code = proto_util.readUShort(msdata);
      id = proto_util.readUInt(msdata);
      index = proto_util.readUByte(msdata);
    }
  }

  /// <summary>
  /// A storm-day target's progress.
  /// </summary>
  public class GiftUpdateStormDayTrackMsg_29_95 : BaseProto
  {
    public uint id;
    public uint n;

    public static int getCode()
    {
      // 29 * 256 + 95 = 7519.
      return 7519;
    }

    public void read(MemoryStream msdata)
    {
      id = proto_util.readUInt(msdata);
      n = proto_util.readUInt(msdata);
    }
  }

  /// <summary>
  /// Whether the zero-price gift shows on the main screen.
  /// </summary>
  public class GiftZeroIconMsg_29_75 : BaseProto
  {
    public bool isShow;

    public static int getCode()
    {
      // 29 * 256 + 75 = 7499.
      return 7499;
    }

    public void read(MemoryStream msdata)
    {
      isShow = proto_util.readBool(msdata);
    }
  }

  /// <summary>
  /// The zero-price gifts: the result code and each gift.
  /// </summary>
  public class GiftZeroInfoMsg_29_76 : BaseProto
  {
    public ushort code;
    public List<PZeroGift> giftInfo = new List<PZeroGift>();

    public static int getCode()
    {
      // 29 * 256 + 76 = 7500.
      return 7500;
    }

    public void read(MemoryStream msdata)
    {
      code = proto_util.readUShort(msdata);
      PZeroGift.readLoop(msdata, giftInfo);
    }
  }

  /// <summary>
  /// A zero-price gift's rebates: the result code, the gift and its rebate days.
  /// </summary>
  public class GiftZeroRewardInfoMsg_29_77 : BaseProto
  {
    public ushort code;
    public ushort id;
    public List<PZeroReturn> returnInfo = new List<PZeroReturn>();

    public static int getCode()
    {
      // 29 * 256 + 77 = 7501.
      return 7501;
    }

    public void read(MemoryStream msdata)
    {
      code = proto_util.readUShort(msdata);
      id = proto_util.readUShort(msdata);
      PZeroReturn.readLoop(msdata, returnInfo);
    }
  }

  /// <summary>
  /// Result of buying a zero-price gift: its code and the gift.
  /// </summary>
  public class GiftZeroBuyMsg_29_78 : BaseProto
  {
    public ushort code;
    public ushort id;

    public static int getCode()
    {
      // 29 * 256 + 78 = 7502.
      return 7502;
    }

    public void read(MemoryStream msdata)
    {
      code = proto_util.readUShort(msdata);
      id = proto_util.readUShort(msdata);
    }
  }

  /// <summary>
  /// Result of taking a zero-price gift's goods: its code (501: already taken) and the gift.
  /// </summary>
  public class GiftZeroGetActiveRewardMsg_29_79 : BaseProto
  {
    public ushort code;
    public ushort id;

    public static int getCode()
    {
      // 29 * 256 + 79 = 7503.
      return 7503;
    }

    public void read(MemoryStream msdata)
    {
      code = proto_util.readUShort(msdata);
      id = proto_util.readUShort(msdata);
    }
  }

  /// <summary>
  /// Result of taking a rebate: its code, the gift and the day.
  /// </summary>
  public class GiftZeroGetReturnRewardMsg_29_80 : BaseProto
  {
    public ushort code;
    public ushort id;
    public ushort day;

    public static int getCode()
    {
      // 29 * 256 + 80 = 7504.
      return 7504;
    }

    public void read(MemoryStream msdata)
    {
      code = proto_util.readUShort(msdata);
      id = proto_util.readUShort(msdata);
      day = proto_util.readUShort(msdata);
    }
  }

  /// <summary>
  /// The recharge tiers: their states, when the event closes and the sum recharged.
  /// </summary>
  public class GiftRechargeInfoMsg_29_85 : BaseProto
  {
    public List<PGiftRecharge> list = new List<PGiftRecharge>();
    public uint time;
    public uint value;

    public static int getCode()
    {
      // 29 * 256 + 85 = 7509.
      return 7509;
    }

    public void read(MemoryStream msdata)
    {
      PGiftRecharge.readLoop(msdata, list);
      time = proto_util.readUInt(msdata);
      value = proto_util.readUInt(msdata);
    }
  }

  /// <summary>
  /// Result of taking a recharge tier: its code and the tier.
  /// </summary>
  public class GiftRechargeRewardMsg_29_86 : BaseProto
  {
    public ushort code;
    public ushort id;

    public static int getCode()
    {
      // 29 * 256 + 86 = 7510.
      return 7510;
    }

    public void read(MemoryStream msdata)
    {
      code = proto_util.readUShort(msdata);
      id = proto_util.readUShort(msdata);
    }
  }

  /// <summary>
  /// The investment plans: whether this is an update of the ones held, and the plans.
  /// </summary>
  public class GiftInvestmentPlanInfoMsg_29_11 : BaseProto
  {
    public bool isUpdate;
    public List<PInvestment> info = new List<PInvestment>();

    public static int getCode()
    {
      // 29 * 256 + 11 = 7435.
      return 7435;
    }

    public void read(MemoryStream msdata)
    {
      isUpdate = proto_util.readBool(msdata);
      PInvestment.readLoop(msdata, info);
    }
  }

  /// <summary>
  /// Result of buying an investment plan: its code.
  /// </summary>
  public class GiftBuyInvestmentPlanMsg_29_12 : BaseProto
  {
    public ushort code;

    public static int getCode()
    {
      // 29 * 256 + 12 = 7436.
      return 7436;
    }

    public void read(MemoryStream msdata)
    {
      code = proto_util.readUShort(msdata);
    }
  }

  /// <summary>
  /// Result of taking an investment plan's reward: its code and the plan.
  /// </summary>
  public class GiftGetInvestmentPlanRewardMsg_29_13 : BaseProto
  {
    public ushort code;
    public ushort id;

    public static int getCode()
    {
      // 29 * 256 + 13 = 7437.
      return 7437;
    }

    public void read(MemoryStream msdata)
    {
      code = proto_util.readUShort(msdata);
      id = proto_util.readUShort(msdata);
    }
  }

  /// <summary>
  /// The pay activities.
  /// </summary>
  public class GiftPayActivityInfoMsg_29_14 : BaseProto
  {
    public List<PPayActivityInfo> info = new List<PPayActivityInfo>();

    public static int getCode()
    {
      // 29 * 256 + 14 = 7438.
      return 7438;
    }

    public void read(MemoryStream msdata)
    {
      PPayActivityInfo.readLoop(msdata, info);
    }
  }

  /// <summary>
  /// Changes of the pay activities.
  /// </summary>
  public class GiftUpdatePayActivityInfoMsg_29_15 : BaseProto
  {
    public List<PPayActivityUpdate> info = new List<PPayActivityUpdate>();

    public static int getCode()
    {
      // 29 * 256 + 15 = 7439.
      return 7439;
    }

    public void read(MemoryStream msdata)
    {
      PPayActivityUpdate.readLoop(msdata, info);
    }
  }

  /// <summary>
  /// Result of taking a pay activity's tier: its code, the activity and the tier.
  /// </summary>
  public class GiftGetPayActivityRewardMsg_29_16 : BaseProto
  {
    public ushort code;
    public uint id;
    public byte index;

    public static int getCode()
    {
      // 29 * 256 + 16 = 7440.
      return 7440;
    }

    public void read(MemoryStream msdata)
    {
      code = proto_util.readUShort(msdata);
      id = proto_util.readUInt(msdata);
      index = proto_util.readUByte(msdata);
    }
  }

  /// <summary>
  /// The gift pack activities.
  /// </summary>
  public class GiftSuperGiftInfoMsg_29_30 : BaseProto
  {
    public List<PSuperGift> info = new List<PSuperGift>();

    public static int getCode()
    {
      // 29 * 256 + 30 = 7454.
      return 7454;
    }

    public void read(MemoryStream msdata)
    {
      PSuperGift.readLoop(msdata, info);
    }
  }

  /// <summary>
  /// A gift pack tier changed: the pack, the tier, times bought and state.
  /// </summary>
  public class GiftUpdateSuperGiftInfoMsg_29_31 : BaseProto
  {
    public uint id;
    public byte index;
    public byte count;
    public byte state;

    public static int getCode()
    {
      // 29 * 256 + 31 = 7455.
      return 7455;
    }

    public void read(MemoryStream msdata)
    {
      id = proto_util.readUInt(msdata);
      index = proto_util.readUByte(msdata);
      count = proto_util.readUByte(msdata);
      state = proto_util.readUByte(msdata);
    }
  }

  /// <summary>
  /// Result of taking a gift pack tier: its code, the pack and the tier.
  /// </summary>
  public class GiftGetSuperGiftRewardMsg_29_32 : BaseProto
  {
    public ushort code;
    public uint id;
    public byte index;

    public static int getCode()
    {
      // 29 * 256 + 32 = 7456.
      return 7456;
    }

    public void read(MemoryStream msdata)
    {
      code = proto_util.readUShort(msdata);
      id = proto_util.readUInt(msdata);
      index = proto_util.readUByte(msdata);
    }
  }

  /// <summary>
  /// New limits of gift pack tiers.
  /// </summary>
  public class GiftUpdateSuperGiftLimitMsg_29_33 : BaseProto
  {
    public List<PSuperGiftLimit> data = new List<PSuperGiftLimit>();

    public static int getCode()
    {
      // 29 * 256 + 33 = 7457.
      return 7457;
    }

    public void read(MemoryStream msdata)
    {
      PSuperGiftLimit.readLoop(msdata, data);
    }
  }

  /// <summary>
  /// Result of the share reward: its code.
  /// </summary>
  public class GiftFbShareMsg_29_37 : BaseProto
  {
    public ushort code;

    public static int getCode()
    {
      // 29 * 256 + 37 = 7461.
      return 7461;
    }

    public void read(MemoryStream msdata)
    {
      code = proto_util.readUShort(msdata);
    }
  }

  /// <summary>
  /// The pay rankings.
  /// </summary>
  public class GiftPayRankInfoMsg_29_51 : BaseProto
  {
    public List<PPayRankActivity> list = new List<PPayRankActivity>();

    public static int getCode()
    {
      // 29 * 256 + 51 = 7475.
      return 7475;
    }

    public void read(MemoryStream msdata)
    {
      PPayRankActivity.readLoop(msdata, list);
    }
  }

  /// <summary>
  /// The opening-days events: each event's id (key) and the seconds it has left (val).
  /// </summary>
  public class RankOpenServerActivityMsg_20_2 : BaseProto
  {
    public List<PKeyValue> list = new List<PKeyValue>();

    public static int getCode()
    {
      // 20 * 256 + 2 = 5122.
      return 5122;
    }

    public void read(MemoryStream msdata)
    {
      PKeyValue.readLoop(msdata, list);
    }
  }

  /// <summary>
  /// The lucky cat: its id, the draws allowed and made, when it ends, the rates (key: goods, val: rate times 10000) and the price of each draw.
  /// </summary>
  public class GiftLuckyCatInfoMsg_29_68 : BaseProto
  {
    public uint id;
    public byte sumTimes;
    public byte times;
    public uint endTime;
    public List<PKeyValue> rewardList = new List<PKeyValue>();
    public List<uint> priceList = new List<uint>();

    public static int getCode()
    {
      // 29 * 256 + 68 = 7492.
      return 7492;
    }

    public void read(MemoryStream msdata)
    {
      id = proto_util.readUInt(msdata);
      sumTimes = proto_util.readUByte(msdata);
      times = proto_util.readUByte(msdata);
      endTime = proto_util.readUInt(msdata);
      PKeyValue.readLoop(msdata, rewardList);
      proto_util.readLoopUInt(msdata, priceList);
    }
  }

  /// <summary>
  /// Result of a lucky cat draw: its code, the rate won (times 10000), the goods and count.
  /// </summary>
  public class GiftDrawLuckyCatMsg_29_69 : BaseProto
  {
    public ushort code;
    public uint rate;
    public uint goodsId;
    public uint num;

    public static int getCode()
    {
      // 29 * 256 + 69 = 7493.
      return 7493;
    }

    public void read(MemoryStream msdata)
    {
      code = proto_util.readUShort(msdata);
      rate = proto_util.readUInt(msdata);
      goodsId = proto_util.readUInt(msdata);
      num = proto_util.readUInt(msdata);
    }
  }

  /// <summary>
  /// The lucky cat's log.
  /// </summary>
  public class GiftLuckyCatLogMsg_29_70 : BaseProto
  {
    public List<PLuckyCatLog> list = new List<PLuckyCatLog>();

    public static int getCode()
    {
      // 29 * 256 + 70 = 7494.
      return 7494;
    }

    public void read(MemoryStream msdata)
    {
      PLuckyCatLog.readLoop(msdata, list);
    }
  }
}
