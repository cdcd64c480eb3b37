/*
 * Decodes message 3334 (13 × 256 + 6) into code, followed by a run of uint values added to
 * skillids.
 */
namespace Proto
{
  using XLua;
  using System.Collections.Generic;

  [Hotfix]
  public class SkillAllStudyMsg_13_6 : BaseProto
  {
    public ushort code;
    public List<uint> skillids;

    public SkillAllStudyMsg_13_6()
    {
      this.skillids = new List<uint>();
    }

    [DoNotGen]
    public static int getCode()
    {
      return 3334;
    }

    public void read(System.IO.MemoryStream msdata)
    {
      this.code = proto_util.readUShort(msdata);
      // The list must exist before this call, which is why the constructor allocates it.
      proto_util.readLoopUInt(msdata, this.skillids);
    }
  }
}
