/*
 * Decodes message 32514 (127 × 256 + 2) into code, id and index, read in that order.
 */
namespace Proto
{
  using XLua;


  [Hotfix]
  public class MysteryShopBuyMsg_127_2 : BaseProto
  {
    public ushort code;
    public uint id;
    public uint index;

    [DoNotGen]
    public static int getCode()
    {
      return 32514;
    }

    public void read(System.IO.MemoryStream msdata)
    {
      this.code = proto_util.readUShort(msdata);
      // id and index are both uint reads following the ushort code.
      this.id = proto_util.readUInt(msdata);
      this.index = proto_util.readUInt(msdata);
    }
  }
}
