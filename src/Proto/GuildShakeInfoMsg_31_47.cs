/*
 * Decodes message 7983 as three consecutive unsigned bytes: count, max, then luckyNo.
 */
namespace Proto
{
	using System.IO;

public class GuildShakeInfoMsg_31_47 : BaseProto
{
	public byte count;
	public byte max;
	public byte luckyNo;

	public static int getCode()
	{
		return 7983;
	}

	public void read(MemoryStream msdata)
	{
		count = proto_util.readUByte(msdata);
		max = proto_util.readUByte(msdata);
		luckyNo = proto_util.readUByte(msdata);
	}
}



}
