/*
 * Decodes message 32002 (125 × 256 + 2) into code and openTime, both unsigned shorts.
 */
namespace Proto
{
  using XLua;


  [Hotfix]
  public class GuildMogoSetOpenTimeMsg_125_2 : BaseProto
  {
    public ushort code;
    /// <summary>
    /// This is the same ushort width as openTime in the 125_1 message.
    /// </summary>
    public ushort openTime;

    [DoNotGen]
    public static int getCode()
    {
      return 32002;
    }

    public void read(System.IO.MemoryStream msdata)
    {
      this.code = proto_util.readUShort(msdata);
      this.openTime = proto_util.readUShort(msdata);
    }
  }
}
