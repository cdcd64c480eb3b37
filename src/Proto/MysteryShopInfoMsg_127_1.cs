/*
 * Decodes message 32513 (127 × 256 + 1) by having PMysteryShop.readLoop fill shop from the stream.
 */
namespace Proto
{
  using XLua;
  using System.Collections.Generic;

  [Hotfix]
  public class MysteryShopInfoMsg_127_1 : BaseProto
  {
    public List<PCustomDataType.PMysteryShop> shop;

    /// <summary>
    /// shop is created here so the list passed to readLoop is never null.
    /// </summary>
    public MysteryShopInfoMsg_127_1()
    {
      this.shop = new List<PCustomDataType.PMysteryShop>();
    }

    [DoNotGen]
    public static int getCode()
    {
      return 32513;
    }

    public void read(System.IO.MemoryStream msdata)
    {
      PCustomDataType.PMysteryShop.readLoop(msdata, this.shop);
    }
  }
}
