using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
  /// <summary>
  /// A store's goods: the store kind, its slots, and the money kind, price and times of a refresh.
  /// </summary>
  public class GoodsShopInfoMsg_5_9 : BaseProto
  {
    public byte type;
    public List<PShopItem> items = new List<PShopItem>();
    public byte moneyType;
    public uint money;
    public ushort refreshCount;

    public static int getCode()
    {
      // 5 * 256 + 9 = 1289.
      return 1289;
    }

    public void read(MemoryStream msdata)
    {
      type = proto_util.readUByte(msdata);
      PShopItem.readLoop(msdata, items);
      moneyType = proto_util.readUByte(msdata);
      money = proto_util.readUInt(msdata);
      refreshCount = proto_util.readUShort(msdata);
    }
  }

  /// <summary>
  /// Result of buying a store slot: its code, the store kind and the slot (1-based).
  /// </summary>
  public class GoodsBuyShopGoodsMsg_5_10 : BaseProto
  {
    public ushort code;
    public byte type;
    public byte pos;

    public static int getCode()
    {
      // 5 * 256 + 10 = 1290.
      return 1290;
    }

    public void read(MemoryStream msdata)
    {
      code = proto_util.readUShort(msdata);
      type = proto_util.readUByte(msdata);
      pos = proto_util.readUByte(msdata);
    }
  }

  /// <summary>
  /// Result of refreshing a store: its code (the new goods come with 5_9).
  /// </summary>
  public class GoodsRefreshShopMsg_5_11 : BaseProto
  {
    public ushort code;

    public static int getCode()
    {
      // 5 * 256 + 11 = 1291.
      return 1291;
    }

    public void read(MemoryStream msdata)
    {
      code = proto_util.readUShort(msdata);
    }
  }

  /// <summary>
  /// An NPC shop's goods: the shop kind (2: medicine) and its goods.
  /// </summary>
  public class GoodsNpcShopInfoMsg_5_18 : BaseProto
  {
    public byte type;
    public List<PNpcShopGoods> list = new List<PNpcShopGoods>();

    public static int getCode()
    {
      // 5 * 256 + 18 = 1298.
      return 1298;
    }

    public void read(MemoryStream msdata)
    {
      type = proto_util.readUByte(msdata);
      PNpcShopGoods.readLoop(msdata, list);
    }
  }

  /// <summary>
  /// Result of buying from an NPC shop: its code and the shelf id.
  /// </summary>
  public class GoodsBuyNpcShopGoodsMsg_5_19 : BaseProto
  {
    public ushort code;
    public ushort id;

    public static int getCode()
    {
      // 5 * 256 + 19 = 1299.
      return 1299;
    }

    public void read(MemoryStream msdata)
    {
      code = proto_util.readUShort(msdata);
      id = proto_util.readUShort(msdata);
    }
  }
}
