/*
 * Decodes message 31490 (123 × 256 + 2) into state and remainTime.
 */
namespace Proto
{
  using XLua;


  [Hotfix]
  public class ZifuStateMsg_123_2 : BaseProto
  {
    public byte state;
    /// <summary>
    /// remainTime is a ushort here, while the 126_1 message reads its remainTime as a uint.
    /// </summary>
    public ushort remainTime;

    [DoNotGen]
    public static int getCode()
    {
      return 31490;
    }

    public void read(System.IO.MemoryStream msdata)
    {
      this.state = proto_util.readUByte(msdata);
      this.remainTime = proto_util.readUShort(msdata);
    }
  }
}
