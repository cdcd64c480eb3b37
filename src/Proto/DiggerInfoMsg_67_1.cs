using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
/// <summary>
/// Reply 67/1: the dig sites of the player's treasure maps.
/// </summary>
public class DiggerInfoMsg_67_1 : BaseProto
{
	public List<PDiggerPos> list = new List<PDiggerPos>();

	public static int getCode()
	{
		return 17153;
	}

	public void read(MemoryStream msdata)
	{
		PDiggerPos.readLoop(msdata, list);
	}
}
}
