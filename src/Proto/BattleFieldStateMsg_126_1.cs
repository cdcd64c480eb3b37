/*
 * Decodes message 32257 (126 × 256 + 1) into state and remainTime.
 */
namespace Proto
{
  using XLua;


  [Hotfix]
  public class BattleFieldStateMsg_126_1 : BaseProto
  {
    public byte state;
    public uint remainTime;

    [DoNotGen]
    public static int getCode()
    {
      return 32257;
    }

    public void read(System.IO.MemoryStream msdata)
    {
      // The reads take fields in stream order, so state must come before remainTime, as the sender
      // writes them.
      this.state = proto_util.readUByte(msdata);
      this.remainTime = proto_util.readUInt(msdata);
    }
  }
}
