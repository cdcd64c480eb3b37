/*
 * Decodes message 8706, whose body is a single ushort stored in code.
 */
namespace Proto
{
	using System.IO;

public class DailyRewardGetMsg_34_2 : BaseProto
{
	public ushort code;

	public static int getCode()
	{
		return 8706;
	}

	public void read(MemoryStream msdata)
	{
		code = proto_util.readUShort(msdata);
	}
}



}
