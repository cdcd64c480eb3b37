/*
 * Decodes message 32001 (125 × 256 + 1) by reading a byte state, a uint expire and a ushort
 * openTime, in that order.
 */
namespace Proto
{
  using XLua;


  [Hotfix]
  public class GuildMogoStateMsg_125_1 : BaseProto
  {
    public byte state;
    public uint expire;
    public ushort openTime;

    [DoNotGen]
    public static int getCode()
    {
      return 32001;
    }

    public void read(System.IO.MemoryStream msdata)
    {
      this.state = proto_util.readUByte(msdata);
      this.expire = proto_util.readUInt(msdata);
      // openTime is read last, after expire, matching its position on the stream.
      this.openTime = proto_util.readUShort(msdata);
    }
  }
}
