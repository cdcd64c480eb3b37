/*
 * Decodes message 32259 (126 × 256 + 3) by filling rebirth, layer, n and sum from the stream.
 */
namespace Proto
{
  using XLua;


  [Hotfix]
  public class BattleFieldTaskInfoMsg_126_3 : BaseProto
  {
    public byte rebirth;
    public byte layer;
    public uint n;
    public uint sum;

    [DoNotGen]
    public static int getCode()
    {
      return 32259;
    }

    public void read(System.IO.MemoryStream msdata)
    {
      // The four reads run in sequence on one stream, so reordering them would shift every later
      // field.
      this.rebirth = proto_util.readUByte(msdata);
      this.layer = proto_util.readUByte(msdata);
      this.n = proto_util.readUInt(msdata);
      this.sum = proto_util.readUInt(msdata);
    }
  }
}
