using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
  /// <summary>
  /// A page of the goods on sale: the page, the pages and the goods.
  /// </summary>
  public class AuctionHouseInfoMsg_71_1 : BaseProto
  {
    public byte page;
    public byte pageSum;
    public List<PAuctionHouse> items = new List<PAuctionHouse>();

    public static int getCode()
    {
      // 71 * 256 + 1 = 18177.
      return 18177;
    }

    public void read(MemoryStream msdata)
    {
      page = proto_util.readUByte(msdata);
      pageSum = proto_util.readUByte(msdata);
      PAuctionHouse.readLoop(msdata, items);
    }
  }

  /// <summary>
  /// This player's stall: the goods it sells.
  /// </summary>
  public class AuctionHouseBoothMsg_71_2 : BaseProto
  {
    public List<PAuctionHouse> items = new List<PAuctionHouse>();

    public static int getCode()
    {
      // 71 * 256 + 2 = 18178.
      return 18178;
    }

    public void read(MemoryStream msdata)
    {
      PAuctionHouse.readLoop(msdata, items);
    }
  }

  /// <summary>
  /// The market of a goods before selling it: how many are on sale, the lowest, highest and average price, and the price limits.
  /// </summary>
  public class AuctionHouseSaleInfoMsg_71_3 : BaseProto
  {
    public uint num;
    public uint minPrice;
    public uint maxPrice;
    public uint avePrice;
    public uint minPriceLimit;
    public uint maxPriceLimit;

    public static int getCode()
    {
      // 71 * 256 + 3 = 18179.
      return 18179;
    }

    public void read(MemoryStream msdata)
    {
      num = proto_util.readUInt(msdata);
      minPrice = proto_util.readUInt(msdata);
      maxPrice = proto_util.readUInt(msdata);
      avePrice = proto_util.readUInt(msdata);
      minPriceLimit = proto_util.readUInt(msdata);
      maxPriceLimit = proto_util.readUInt(msdata);
    }
  }

  /// <summary>
  /// Result of putting a goods on sale: its code.
  /// </summary>
  public class AuctionHouseSaleMsg_71_4 : BaseProto
  {
    public ushort code;

    public static int getCode()
    {
      // 71 * 256 + 4 = 18180.
      return 18180;
    }

    public void read(MemoryStream msdata)
    {
      code = proto_util.readUShort(msdata);
    }
  }

  /// <summary>
  /// Result of buying: its code.
  /// </summary>
  public class AuctionHouseBuyMsg_71_5 : BaseProto
  {
    public ushort code;

    public static int getCode()
    {
      // 71 * 256 + 5 = 18181.
      return 18181;
    }

    public void read(MemoryStream msdata)
    {
      code = proto_util.readUShort(msdata);
    }
  }

  /// <summary>
  /// Result of watching (1) or no longer watching a goods: its code, the sale id and the kind.
  /// </summary>
  public class AuctionHouseAttentionMsg_71_6 : BaseProto
  {
    public ushort code;
    public uint itemId;
    public byte type;

    public static int getCode()
    {
      // 71 * 256 + 6 = 18182.
      return 18182;
    }

    public void read(MemoryStream msdata)
    {
      code = proto_util.readUShort(msdata);
      itemId = proto_util.readUInt(msdata);
      type = proto_util.readUByte(msdata);
    }
  }

  /// <summary>
  /// The goods this player watches.
  /// </summary>
  public class AuctionHouseAttentionInfoMsg_71_7 : BaseProto
  {
    public List<PAuctionHouse> items = new List<PAuctionHouse>();

    public static int getCode()
    {
      // 71 * 256 + 7 = 18183.
      return 18183;
    }

    public void read(MemoryStream msdata)
    {
      PAuctionHouse.readLoop(msdata, items);
    }
  }

  /// <summary>
  /// The trade log: the lines of what was sold and bought.
  /// </summary>
  public class AuctionHouseTradeLogMsg_71_8 : BaseProto
  {
    public List<string> saleLog = new List<string>();
    public List<string> buyLog = new List<string>();

    public static int getCode()
    {
      // 71 * 256 + 8 = 18184.
      return 18184;
    }

    public void read(MemoryStream msdata)
    {
      proto_util.readLoopString(msdata, saleLog);
      proto_util.readLoopString(msdata, buyLog);
    }
  }

  /// <summary>
  /// Result of taking a goods off the stall: its code.
  /// </summary>
  public class AuctionHouseSaleOffMsg_71_10 : BaseProto
  {
    public ushort code;

    public static int getCode()
    {
      // 71 * 256 + 10 = 18186.
      return 18186;
    }

    public void read(MemoryStream msdata)
    {
      code = proto_util.readUShort(msdata);
    }
  }

  /// <summary>
  /// Search results: the tab, the kind, sub type and filter they fall in, and the goods.
  /// </summary>
  public class AuctionHouseSearchMsg_71_11 : BaseProto
  {
    public byte tag;
    public byte type;
    public byte subtype;
    public byte filter;
    public List<PAuctionHouse> items = new List<PAuctionHouse>();

    public static int getCode()
    {
      // 71 * 256 + 11 = 18187.
      return 18187;
    }

    public void read(MemoryStream msdata)
    {
      tag = proto_util.readUByte(msdata);
      type = proto_util.readUByte(msdata);
      subtype = proto_util.readUByte(msdata);
      filter = proto_util.readUByte(msdata);
      PAuctionHouse.readLoop(msdata, items);
    }
  }

  /// <summary>
  /// Result of selling a goods again: its code.
  /// </summary>
  public class AuctionHouseSaleAgainMsg_71_12 : BaseProto
  {
    public ushort code;

    public static int getCode()
    {
      // 71 * 256 + 12 = 18188.
      return 18188;
    }

    public void read(MemoryStream msdata)
    {
      code = proto_util.readUShort(msdata);
    }
  }

  /// <summary>
  /// The kinds of goods and their filters.
  /// </summary>
  public class AuctionHouseFilterInfoMsg_71_20 : BaseProto
  {
    public List<PAuctionHouseType> typeInfo = new List<PAuctionHouseType>();
    public List<PAuctionHouseFilter> filter = new List<PAuctionHouseFilter>();

    public static int getCode()
    {
      // 71 * 256 + 20 = 18196.
      return 18196;
    }

    public void read(MemoryStream msdata)
    {
      PAuctionHouseType.readLoop(msdata, typeInfo);
      PAuctionHouseFilter.readLoop(msdata, filter);
    }
  }

  /// <summary>
  /// The goods ids that can be sold.
  /// </summary>
  public class AuctionHouseGoodsIdsMsg_71_21 : BaseProto
  {
    public List<uint> list = new List<uint>();

    public static int getCode()
    {
      // 71 * 256 + 21 = 18197.
      return 18197;
    }

    public void read(MemoryStream msdata)
    {
      proto_util.readLoopUInt(msdata, list);
    }
  }

  /// <summary>
  /// How many diamonds this player may still spend on the auction house today.
  /// </summary>
  public class AuctionHouseAmountMsg_71_22 : BaseProto
  {
    public uint num;

    public static int getCode()
    {
      // 71 * 256 + 22 = 18198.
      return 18198;
    }

    public void read(MemoryStream msdata)
    {
      num = proto_util.readUInt(msdata);
    }
  }

  /// <summary>
  /// Whether the trade password is set (not 0).
  /// </summary>
  public class AuctionHousePasswdInfoMsg_71_30 : BaseProto
  {
    public byte isSet;

    public static int getCode()
    {
      // 71 * 256 + 30 = 18206.
      return 18206;
    }

    public void read(MemoryStream msdata)
    {
      isSet = proto_util.readUByte(msdata);
    }
  }

  /// <summary>
  /// Result of setting the trade password: its code.
  /// </summary>
  public class AuctionHousePasswdSetMsg_71_31 : BaseProto
  {
    public ushort code;

    public static int getCode()
    {
      // 71 * 256 + 31 = 18207.
      return 18207;
    }

    public void read(MemoryStream msdata)
    {
      code = proto_util.readUShort(msdata);
    }
  }

  /// <summary>
  /// Result of removing the trade password: its code.
  /// </summary>
  public class AuctionHousePasswdDelMsg_71_32 : BaseProto
  {
    public ushort code;

    public static int getCode()
    {
      // 71 * 256 + 32 = 18208.
      return 18208;
    }

    public void read(MemoryStream msdata)
    {
      code = proto_util.readUShort(msdata);
    }
  }

  /// <summary>
  /// Result of changing the trade password: its code.
  /// </summary>
  public class AuctionHousePasswdModifyMsg_71_33 : BaseProto
  {
    public ushort code;

    public static int getCode()
    {
      // 71 * 256 + 33 = 18209.
      return 18209;
    }

    public void read(MemoryStream msdata)
    {
      code = proto_util.readUShort(msdata);
    }
  }
}
