/*
 * Decodes message 3360 (13 × 256 + 32); list is filled entirely by PKeyValue.readLoop.
 */
namespace Proto
{
  using XLua;
  using System.Collections.Generic;

  [Hotfix]
  public class SkillDeleteRecoverDrugMsg_13_32 : BaseProto
  {
    public List<PCustomDataType.PKeyValue> list;

    /// <summary>
    /// The list is allocated up front because read fills it rather than replacing it.
    /// </summary>
    public SkillDeleteRecoverDrugMsg_13_32()
    {
      this.list = new List<PCustomDataType.PKeyValue>();
    }

    [DoNotGen]
    public static int getCode()
    {
      return 3360;
    }

    public void read(System.IO.MemoryStream msdata)
    {
      PCustomDataType.PKeyValue.readLoop(msdata, this.list);
    }
  }
}
