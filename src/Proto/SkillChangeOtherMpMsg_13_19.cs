/*
 * Decodes message 3347 (13 × 256 + 19) into rid, op and mp.
 */
namespace Proto
{
  using XLua;


  [Hotfix]
  public class SkillChangeOtherMpMsg_13_19 : BaseProto
  {
    public ulong rid;
    public byte op;
    public ushort mp;

    [DoNotGen]
    public static int getCode()
    {
      return 3347;
    }

    public void read(System.IO.MemoryStream msdata)
    {
      // Unlike most messages here, the ulong rid comes first and there is no code field.
      this.rid = proto_util.readULong(msdata);
      this.op = proto_util.readUByte(msdata);
      this.mp = proto_util.readUShort(msdata);
    }
  }
}
