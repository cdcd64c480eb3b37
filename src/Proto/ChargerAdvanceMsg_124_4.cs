/*
 * Decodes message 31748 (124 × 256 + 4) by reading seven fields in declaration order, from code
 * through multi.
 */
namespace Proto
{
  using XLua;


  [Hotfix]
  public class ChargerAdvanceMsg_124_4 : BaseProto
  {
    public ushort code;
    public uint chargerId;
    public byte lvl;
    public uint modelId;
    public uint bless;
    public uint addBless;
    public byte multi;

    [DoNotGen]
    public static int getCode()
    {
      return 31748;
    }

    public void read(System.IO.MemoryStream msdata)
    {
      // The fields mix ushort, uint and byte widths, so each reader must match its field's
      // declared type, or every later field is read from the wrong position.
      this.code = proto_util.readUShort(msdata);
      this.chargerId = proto_util.readUInt(msdata);
      this.lvl = proto_util.readUByte(msdata);
      this.modelId = proto_util.readUInt(msdata);
      this.bless = proto_util.readUInt(msdata);
      this.addBless = proto_util.readUInt(msdata);
      this.multi = proto_util.readUByte(msdata);
    }
  }
}
