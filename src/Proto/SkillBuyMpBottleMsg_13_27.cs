/*
 * Decodes message 3355 (13 × 256 + 27) into a ushort code and then a uint restNum.
 */
namespace Proto
{
  using XLua;


  [Hotfix]
  public class SkillBuyMpBottleMsg_13_27 : BaseProto
  {
    public ushort code;
    public uint restNum;

    [DoNotGen]
    public static int getCode()
    {
      return 3355;
    }

    public void read(System.IO.MemoryStream msdata)
    {
      this.code = proto_util.readUShort(msdata);
      this.restNum = proto_util.readUInt(msdata);
    }
  }
}
