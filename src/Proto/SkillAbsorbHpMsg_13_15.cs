/*
 * Decodes message 3343 (13 × 256 + 15) into type, rid, petId and addHp, read in that order.
 */
namespace Proto
{
  using XLua;


  [Hotfix]
  public class SkillAbsorbHpMsg_13_15 : BaseProto
  {
    public byte type;
    public ulong rid;
    public uint petId;
    public ulong addHp;

    [DoNotGen]
    public static int getCode()
    {
      return 3343;
    }

    public void read(System.IO.MemoryStream msdata)
    {
      this.type = proto_util.readUByte(msdata);
      // rid and addHp are ulong reads with the uint petId between them, so their readers must not
      // be swapped.
      this.rid = proto_util.readULong(msdata);
      this.petId = proto_util.readUInt(msdata);
      this.addHp = proto_util.readULong(msdata);
    }
  }
}
