/*
 * Decodes message 7995 as a ushort code followed by a uint id.
 */
namespace Proto
{
	using System.IO;

public class GuildStorageDelMsg_31_59 : BaseProto
{
	public ushort code;
	public uint id;

	public static int getCode()
	{
		return 7995;
	}

	public void read(MemoryStream msdata)
	{
		code = proto_util.readUShort(msdata);
		id = proto_util.readUInt(msdata);
	}
}



}
