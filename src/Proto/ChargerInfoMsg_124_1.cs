/*
 * Decodes message 31745 (124 × 256 + 1) by letting PCharger.readLoop fill list from the stream.
 */
namespace Proto
{
  using XLua;
  using System.Collections.Generic;

  [Hotfix]
  public class ChargerInfoMsg_124_1 : BaseProto
  {
    public List<PCustomDataType.PCharger> list;

    /// <summary>
    /// The list is created here so that read always hands readLoop a target to fill.
    /// </summary>
    public ChargerInfoMsg_124_1()
    {
      this.list = new List<PCustomDataType.PCharger>();
    }

    [DoNotGen]
    public static int getCode()
    {
      return 31745;
    }

    public void read(System.IO.MemoryStream msdata)
    {
      PCustomDataType.PCharger.readLoop(msdata, this.list);
    }
  }
}
