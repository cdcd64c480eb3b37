namespace Proto
{
  /// <summary>
  /// The player's kill streak: how many kills in a row, and the milliseconds left to keep it.
  /// </summary>
  public class SkillSeqKillMsg_13_30 : BaseProto
  {
    public ushort count;
    public uint cd;

    public static int getCode()
    {
      // 13 * 256 + 30 = 3358.
      return 3358;
    }

    public void read(System.IO.MemoryStream msdata)
    {
      this.count = proto_util.readUShort(msdata);
      this.cd = proto_util.readUInt(msdata);
    }
  }
}
