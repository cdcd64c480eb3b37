using System.IO;

namespace Proto
{
/// <summary>
/// Pushed 3/1: the role's money (on entering the game and whenever it changes): gold, diamonds and
/// bound diamonds.
/// </summary>
public class RoleFortuneMsg_3_1 : BaseProto
{
	public uint gold;
	public uint diamond;
	public uint bindingDiamond;

	public static int getCode()
	{
		return 769;
	}

	public void read(MemoryStream msdata)
	{
		gold = proto_util.readUInt(msdata);
		diamond = proto_util.readUInt(msdata);
		bindingDiamond = proto_util.readUInt(msdata);
	}
}
}
