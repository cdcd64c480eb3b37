using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
  /// <summary>
  /// Reply to a store receipt handed in: its result code (the client only clears its confirm flag).
  /// </summary>
  public class PayIosVerifyMsg_45_1 : BaseProto
  {
    public ushort code;

    public static int getCode()
    {
      // 45 * 256 + 1 = 11521.
      return 11521;
    }

    public void read(MemoryStream msdata)
    {
      code = proto_util.readUShort(msdata);
    }
  }

  /// <summary>
  /// The pay goods the server offers: each money amount (key) and the diamonds it gives (val).
  /// </summary>
  public class PayPayGoodsInfoMsg_45_3 : BaseProto
  {
    public List<PKeyValue> list = new List<PKeyValue>();

    public static int getCode()
    {
      // 45 * 256 + 3 = 11523.
      return 11523;
    }

    public void read(MemoryStream msdata)
    {
      PKeyValue.readLoop(msdata, list);
    }
  }

  /// <summary>
  /// The store product codes: info1 the money amounts, info2 the product codes, both '|'-separated in the same order.
  /// </summary>
  public class PayPayCodeMsg_45_5 : BaseProto
  {
    public string info1 = string.Empty;
    public string info2 = string.Empty;

    public static int getCode()
    {
      // 45 * 256 + 5 = 11525.
      return 11525;
    }

    public void read(MemoryStream msdata)
    {
      info1 = proto_util.readString(msdata);
      info2 = proto_util.readString(msdata);
    }
  }

  /// <summary>
  /// The order the server made for a pay request: its result code and the order id handed to the SDK.
  /// </summary>
  public class PayGioneePayOrderMsg_45_6 : BaseProto
  {
    public ushort code;
    public string order = string.Empty;

    public static int getCode()
    {
      // 45 * 256 + 6 = 11526.
      return 11526;
    }

    public void read(MemoryStream msdata)
    {
      code = proto_util.readUShort(msdata);
      order = proto_util.readString(msdata);
    }
  }

  /// <summary>
  /// An order of the channel's own pay page, handed back to the platform.
  /// </summary>
  public class PayTwPayOrderMsg_45_7 : BaseProto
  {
    public string order = string.Empty;

    public static int getCode()
    {
      // 45 * 256 + 7 = 11527.
      return 11527;
    }

    public void read(MemoryStream msdata)
    {
      order = proto_util.readString(msdata);
    }
  }

  /// <summary>
  /// Result of a charged order confirmed again: its code and the order id.
  /// </summary>
  public class PayTencentPay2Msg_45_30 : BaseProto
  {
    public ushort code;
    public string orderId = string.Empty;

    public static int getCode()
    {
      // 45 * 256 + 30 = 11550.
      return 11550;
    }

    public void read(MemoryStream msdata)
    {
      code = proto_util.readUShort(msdata);
      orderId = proto_util.readString(msdata);
    }
  }

  /// <summary>
  /// Result of a store purchase handed in: its code and the product.
  /// </summary>
  public class PayGpPayMsg_45_31 : BaseProto
  {
    public ushort code;
    public string productId = string.Empty;

    public static int getCode()
    {
      // 45 * 256 + 31 = 11551.
      return 11551;
    }

    public void read(MemoryStream msdata)
    {
      code = proto_util.readUShort(msdata);
      productId = proto_util.readString(msdata);
    }
  }

  /// <summary>
  /// A payment arrived: the diamonds and the bound diamonds it gave.
  /// </summary>
  public class PayPayResultMsg_45_32 : BaseProto
  {
    public uint diam;
    public uint diamBind;

    public static int getCode()
    {
      // 45 * 256 + 32 = 11552.
      return 11552;
    }

    public void read(MemoryStream msdata)
    {
      diam = proto_util.readUInt(msdata);
      diamBind = proto_util.readUInt(msdata);
    }
  }

  /// <summary>
  /// The signed order for a pay request: its result code and the order text handed to the SDK.
  /// </summary>
  public class PayCreateOrderSignMsg_45_33 : BaseProto
  {
    public ushort code;
    public string orderInfo = string.Empty;

    public static int getCode()
    {
      // 45 * 256 + 33 = 11553.
      return 11553;
    }

    public void read(MemoryStream msdata)
    {
      code = proto_util.readUShort(msdata);
      orderInfo = proto_util.readString(msdata);
    }
  }

  /// <summary>
  /// First-pay state (0 not paid, 1 can take the gift, 2 taken) and the taken state of each VIP pay reward.
  /// </summary>
  public class GiftVipPayInfoMsg_29_9 : BaseProto
  {
    public byte firstPayState;
    public List<byte> vipIds = new List<byte>();

    public static int getCode()
    {
      // 29 * 256 + 9 = 7433.
      return 7433;
    }

    public void read(MemoryStream msdata)
    {
      firstPayState = proto_util.readUByte(msdata);
      proto_util.readLoopUByte(msdata, vipIds);
    }
  }

  /// <summary>
  /// Result of taking a pay reward: its code and the kind (0 the first-pay gift, else the VIP level).
  /// </summary>
  public class GiftGetVipPayRewardMsg_29_10 : BaseProto
  {
    public ushort code;
    public byte type;

    public static int getCode()
    {
      // 29 * 256 + 10 = 7434.
      return 7434;
    }

    public void read(MemoryStream msdata)
    {
      code = proto_util.readUShort(msdata);
      type = proto_util.readUByte(msdata);
    }
  }
}
