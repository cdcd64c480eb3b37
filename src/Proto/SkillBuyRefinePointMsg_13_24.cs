/*
 * Decodes message 3352 (13 × 256 + 24) into a ushort code and then a uint point.
 */
namespace Proto
{
  using XLua;


  [Hotfix]
  public class SkillBuyRefinePointMsg_13_24 : BaseProto
  {
    public ushort code;
    public uint point;

    [DoNotGen]
    public static int getCode()
    {
      return 3352;
    }

    public void read(System.IO.MemoryStream msdata)
    {
      this.code = proto_util.readUShort(msdata);
      this.point = proto_util.readUInt(msdata);
    }
  }
}
