/*
 * Decodes message 7978, whose body is one unsigned byte, so remainTime ranges from 0 to 255.
 */
namespace Proto
{
	using System.IO;

public class GuildSendMailTimeMsg_31_42 : BaseProto
{
	public byte remainTime;

	public static int getCode()
	{
		return 7978;
	}

	public void read(MemoryStream msdata)
	{
		remainTime = proto_util.readUByte(msdata);
	}
}



}
