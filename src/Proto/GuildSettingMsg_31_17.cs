/*
 * Message with code 7953 whose read consumes nothing from the stream.
 */
namespace Proto
{
	using System.IO;

public class GuildSettingMsg_31_17 : BaseProto
{
	public static int getCode()
	{
		return 7953;
	}

	public void read(MemoryStream msdata)
	{
	}
}



}
