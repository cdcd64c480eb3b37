/*
 * Decodes message 7945 as a ushort code followed by a list of PGuildBase entries, the same layout
 * that message 7946 uses.
 */
namespace Proto
{
	using System.IO;
	using System.Collections.Generic;
	using PCustomDataType;

public class GuildSearchByNameMsg_31_9 : BaseProto
{
	public ushort code;
	public List<PGuildBase> list = new List<PGuildBase>();

	public static int getCode()
	{
		return 7945;
	}

	public void read(MemoryStream msdata)
	{
		code = proto_util.readUShort(msdata);
		PGuildBase.readLoop(msdata, list);
	}
}



}
