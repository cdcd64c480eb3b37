/*
 * Message with code 8967 whose read consumes nothing from the stream.
 */
namespace Proto
{
	using System.IO;

public class BuffHpMpDiffMsg_35_7 : BaseProto
{
	public static int getCode()
	{
		return 8967;
	}

	public void read(MemoryStream msdata)
	{
	}
}



}
