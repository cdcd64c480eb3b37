/*
 * Decodes message 31494 (123 × 256 + 6) into code and refreshCost, then a run of PZifuPos entries
 * that readLoop adds to posList.
 */
namespace Proto
{
  using XLua;
  using System.Collections.Generic;

  [Hotfix]
  public class ZifuRefreshPosMsg_123_6 : BaseProto
  {
    public ushort code;
    public ushort refreshCost;
    public List<PCustomDataType.PZifuPos> posList;

    /// <summary>
    /// posList is created here so readLoop always receives a list.
    /// </summary>
    public ZifuRefreshPosMsg_123_6()
    {
      this.posList = new List<PCustomDataType.PZifuPos>();
    }

    [DoNotGen]
    public static int getCode()
    {
      return 31494;
    }

    public void read(System.IO.MemoryStream msdata)
    {
      this.code = proto_util.readUShort(msdata);
      this.refreshCost = proto_util.readUShort(msdata);
      // The entries follow both unsigned shorts, so they must be read last.
      PCustomDataType.PZifuPos.readLoop(msdata, this.posList);
    }
  }
}
