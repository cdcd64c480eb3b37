/*
 * Decodes message 31747 (124 × 256 + 3) into six fields read in sequence. Like 124_2 and 124_4, it
 * opens with a ushort code followed by a uint chargerId.
 */
namespace Proto
{
  using XLua;


  [Hotfix]
  public class ChargerTrainMsg_124_3 : BaseProto
  {
    public ushort code;
    public uint chargerId;
    public byte star;
    public uint exp;
    public uint addExp;
    public byte multi;

    [DoNotGen]
    public static int getCode()
    {
      return 31747;
    }

    public void read(System.IO.MemoryStream msdata)
    {
      this.code = proto_util.readUShort(msdata);
      this.chargerId = proto_util.readUInt(msdata);
      // star is a single byte, sitting between the uint chargerId and the uint exp.
      this.star = proto_util.readUByte(msdata);
      this.exp = proto_util.readUInt(msdata);
      this.addExp = proto_util.readUInt(msdata);
      this.multi = proto_util.readUByte(msdata);
    }
  }
}
