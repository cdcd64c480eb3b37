/*
 * Decodes message 3362 (13 × 256 + 34) into a byte type followed by a ulong id.
 */
namespace Proto
{
  using XLua;


  [Hotfix]
  public class SkillBackKillFlagMsg_13_34 : BaseProto
  {
    public byte type;
    public ulong id;

    [DoNotGen]
    public static int getCode()
    {
      return 3362;
    }

    public void read(System.IO.MemoryStream msdata)
    {
      this.type = proto_util.readUByte(msdata);
      this.id = proto_util.readULong(msdata);
    }
  }
}
