/*
 * Decodes message 7957, whose body is a single uint stored in code, unlike the ushort code of the
 * other messages.
 */
namespace Proto
{
	using System.IO;

public class GuildWorshipMsg_31_21 : BaseProto
{
	public uint code;

	public static int getCode()
	{
		return 7957;
	}

	public void read(MemoryStream msdata)
	{
		code = proto_util.readUInt(msdata);
	}
}



}
