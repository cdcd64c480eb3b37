/*
 * Decodes message 7962, whose body is only a list of PTrump entries read into rentList.
 */
namespace Proto
{
	using System.IO;
	using System.Collections.Generic;
	using PCustomDataType;

public class GuildSelfRentListMsg_31_26 : BaseProto
{
	public List<PTrump> rentList = new List<PTrump>();

	public static int getCode()
	{
		return 7962;
	}

	public void read(MemoryStream msdata)
	{
		PTrump.readLoop(msdata, rentList);
	}
}



}
