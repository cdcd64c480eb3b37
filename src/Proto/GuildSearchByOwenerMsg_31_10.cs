/*
 * Decodes message 7946 as a ushort code then a PGuildBase list; the layout matches message 7945
 * and only the code differs.
 */
namespace Proto
{
	using System.IO;
	using System.Collections.Generic;
	using PCustomDataType;

public class GuildSearchByOwenerMsg_31_10 : BaseProto
{
	public ushort code;
	public List<PGuildBase> list = new List<PGuildBase>();

	public static int getCode()
	{
		return 7946;
	}

	public void read(MemoryStream msdata)
	{
		code = proto_util.readUShort(msdata);
		PGuildBase.readLoop(msdata, list);
	}
}



}
