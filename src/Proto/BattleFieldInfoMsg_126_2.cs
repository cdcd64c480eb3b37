namespace Proto
{
  using XLua;


  [Hotfix]
  public class BattleFieldInfoMsg_126_2 : BaseProto
  {
    public bool pass;

    [DoNotGen]
    public static int getCode()
    {
      return 32258;
    }

    public void read(System.IO.MemoryStream msdata)
    {
      // Decodes message 32258 (126 × 256 + 2) by reading one boolean from msdata into pass.
      this.pass = proto_util.readBool(msdata);
    }
  }
}
