/*
 * Decodes message 32004 (125 × 256 + 4), whose whole body is a run of PGoodsSimple entries that
 * readLoop adds to goods.
 */
namespace Proto
{
  using XLua;
  using System.Collections.Generic;

  [Hotfix]
  public class GuildMogoRewardMsg_125_4 : BaseProto
  {
    public List<PCustomDataType.PGoodsSimple> goods;

    /// <summary>
    /// goods is allocated here because read passes it to readLoop instead of assigning a new list.
    /// </summary>
    public GuildMogoRewardMsg_125_4()
    {
      this.goods = new List<PCustomDataType.PGoodsSimple>();
    }

    [DoNotGen]
    public static int getCode()
    {
      return 32004;
    }

    public void read(System.IO.MemoryStream msdata)
    {
      PCustomDataType.PGoodsSimple.readLoop(msdata, this.goods);
    }
  }
}
