/*
 * Decodes message 7979, whose body is one uint stored in devotion.
 */
namespace Proto
{
	using System.IO;

public class GuildUpdateDevotionMsg_31_43 : BaseProto
{
	public uint devotion;

	public static int getCode()
	{
		return 7979;
	}

	public void read(MemoryStream msdata)
	{
		devotion = proto_util.readUInt(msdata);
	}
}



}
