/*
 * Decodes message 31746 (124 × 256 + 2) into code, chargerId and lvl, read in that order.
 */
namespace Proto
{
  using XLua;


  [Hotfix]
  public class ChargerChooseMsg_124_2 : BaseProto
  {
    public ushort code;
    public uint chargerId;
    public byte lvl;

    [DoNotGen]
    public static int getCode()
    {
      return 31746;
    }

    public void read(System.IO.MemoryStream msdata)
    {
      this.code = proto_util.readUShort(msdata);
      // chargerId is read as a uint here, as in the 124_4 message.
      this.chargerId = proto_util.readUInt(msdata);
      this.lvl = proto_util.readUByte(msdata);
    }
  }
}
