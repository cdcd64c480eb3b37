/*
 * Decodes message 7987, whose body is only a list of PGuildItem entries read into list.
 */
namespace Proto
{
	using System.IO;
	using System.Collections.Generic;
	using PCustomDataType;

public class GuildStorageMsg_31_51 : BaseProto
{
	public List<PGuildItem> list = new List<PGuildItem>();

	public static int getCode()
	{
		return 7987;
	}

	public void read(MemoryStream msdata)
	{
		PGuildItem.readLoop(msdata, list);
	}
}



}
