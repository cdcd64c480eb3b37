/*
 * Decodes message 3344 (13 × 256 + 16) into id, skillId, x, y and hp, read in declaration order.
 */
namespace Proto
{
  using XLua;


  [Hotfix]
  public class SkillAddShieldMsg_13_16 : BaseProto
  {
    public ulong id;
    public uint skillId;
    public ushort x;
    public ushort y;
    public ulong hp;

    [DoNotGen]
    public static int getCode()
    {
      return 3344;
    }

    public void read(System.IO.MemoryStream msdata)
    {
      this.id = proto_util.readULong(msdata);
      this.skillId = proto_util.readUInt(msdata);
      // x and y are two separate unsigned short reads, with x first.
      this.x = proto_util.readUShort(msdata);
      this.y = proto_util.readUShort(msdata);
      this.hp = proto_util.readULong(msdata);
    }
  }
}
