/*
 * Decodes message 3341 (13 × 256 + 13) into eight fields, read strictly in declaration order.
 */
namespace Proto
{
  using XLua;


  [Hotfix]
  public class SkillDropHpMsg_13_13 : BaseProto
  {
    public ulong roleId;
    public byte type;
    public uint petId;
    public ulong dropHp;
    public byte actorType;
    public ulong actorId;
    public uint actorPet;
    public byte missTimes;

    [DoNotGen]
    public static int getCode()
    {
      return 3341;
    }

    public void read(System.IO.MemoryStream msdata)
    {
      this.roleId = proto_util.readULong(msdata);
      this.type = proto_util.readUByte(msdata);
      this.petId = proto_util.readUInt(msdata);
      this.dropHp = proto_util.readULong(msdata);
      // The actor group is laid out as byte, ulong, uint. That order differs from the ulong, byte,
      // uint of roleId, type and petId above, so the two groups' readers cannot be copied across.
      this.actorType = proto_util.readUByte(msdata);
      this.actorId = proto_util.readULong(msdata);
      this.actorPet = proto_util.readUInt(msdata);
      this.missTimes = proto_util.readUByte(msdata);
    }
  }
}
