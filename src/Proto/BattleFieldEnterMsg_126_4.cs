/*
 * Decodes message 32260 (126 × 256 + 4, matching the 126_4 suffix) by reading one unsigned short
 * into code.
 */
namespace Proto
{
  using XLua;


  [Hotfix]
  public class BattleFieldEnterMsg_126_4 : BaseProto
  {
    public ushort code;

    [DoNotGen]
    public static int getCode()
    {
      return 32260;
    }

    public void read(System.IO.MemoryStream msdata)
    {
      this.code = proto_util.readUShort(msdata);
    }
  }
}
