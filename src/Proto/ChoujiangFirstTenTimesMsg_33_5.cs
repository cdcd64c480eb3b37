/*
 * Decodes message 8453, whose whole body is a single unsigned byte stored in state.
 */
namespace Proto
{
	using System.IO;

public class ChoujiangFirstTenTimesMsg_33_5 : BaseProto
{
	public byte state;

	public static int getCode()
	{
		return 8453;
	}

	public void read(MemoryStream msdata)
	{
		state = proto_util.readUByte(msdata);
	}
}



}
