/*
 * Decodes message 31749 (124 × 256 + 5) into two unsigned shorts, code then chargerId.
 */
namespace Proto
{
  using XLua;


  [Hotfix]
  public class ChargerGenerateMsg_124_5 : BaseProto
  {
    public ushort code;
    /// <summary>
    /// This chargerId is a ushort, narrower than the uint one in 124_2.
    /// </summary>
    public ushort chargerId;

    [DoNotGen]
    public static int getCode()
    {
      return 31749;
    }

    public void read(System.IO.MemoryStream msdata)
    {
      this.code = proto_util.readUShort(msdata);
      this.chargerId = proto_util.readUShort(msdata);
    }
  }
}
