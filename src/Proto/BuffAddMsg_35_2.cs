/*
 * Message with code 8962 whose read consumes nothing from the stream.
 */
namespace Proto
{
	using System.IO;

public class BuffAddMsg_35_2 : BaseProto
{
	public static int getCode()
	{
		return 8962;
	}

	public void read(MemoryStream msdata)
	{
	}
}



}
