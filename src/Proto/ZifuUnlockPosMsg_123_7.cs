/*
 * Decodes message 31495 (123 × 256 + 7) into code, then PZifuPos entries added to posList. This is
 * the 123_6 layout without refreshCost.
 */
namespace Proto
{
  using XLua;
  using System.Collections.Generic;

  [Hotfix]
  public class ZifuUnlockPosMsg_123_7 : BaseProto
  {
    public ushort code;
    public List<PCustomDataType.PZifuPos> posList;

    /// <summary>
    /// The list is allocated here because read passes it to readLoop to fill.
    /// </summary>
    public ZifuUnlockPosMsg_123_7()
    {
      this.posList = new List<PCustomDataType.PZifuPos>();
    }

    [DoNotGen]
    public static int getCode()
    {
      return 31495;
    }

    public void read(System.IO.MemoryStream msdata)
    {
      this.code = proto_util.readUShort(msdata);
      PCustomDataType.PZifuPos.readLoop(msdata, this.posList);
    }
  }
}
