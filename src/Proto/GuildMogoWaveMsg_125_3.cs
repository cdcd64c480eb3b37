/*
 * Decodes message 32003 (125 × 256 + 3) into two bytes, cur and then max.
 */
namespace Proto
{
  using XLua;


  [Hotfix]
  public class GuildMogoWaveMsg_125_3 : BaseProto
  {
    public byte cur;
    public byte max;

    [DoNotGen]
    public static int getCode()
    {
      return 32003;
    }

    public void read(System.IO.MemoryStream msdata)
    {
      this.cur = proto_util.readUByte(msdata);
      this.max = proto_util.readUByte(msdata);
    }
  }
}
