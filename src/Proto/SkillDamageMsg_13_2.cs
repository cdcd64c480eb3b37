/*
 * Decodes message 3330 (13 × 256 + 2) into four fixed header fields, then a variable-length run of
 * PDamage entries that PDamage.readLoop adds to damage.
 */
namespace Proto
{
  using XLua;
  using System.Collections.Generic;

  [Hotfix]
  public class SkillDamageMsg_13_2 : BaseProto
  {
    public byte seq;
    public uint skillId;
    public byte type;
    public ulong actId;
    public List<PCustomDataType.PDamage> damage;

    public SkillDamageMsg_13_2()
    {
      this.damage = new List<PCustomDataType.PDamage>();
    }

    [DoNotGen]
    public static int getCode()
    {
      return 3330;
    }

    public void read(System.IO.MemoryStream msdata)
    {
      this.seq = proto_util.readUByte(msdata);
      this.skillId = proto_util.readUInt(msdata);
      this.type = proto_util.readUByte(msdata);
      this.actId = proto_util.readULong(msdata);
      // The list is read last, so it starts on the stream right where actId ends.
      PCustomDataType.PDamage.readLoop(msdata, this.damage);
    }
  }
}
