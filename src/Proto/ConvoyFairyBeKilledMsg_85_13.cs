using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
/// <summary>
/// Push 85/13: the escorted fairy was beaten, by whom.
/// </summary>
public class ConvoyFairyBeKilledMsg_85_13 : BaseProto
{
	public string name = string.Empty;

	public static int getCode()
	{
		return 21773;
	}

	public void read(MemoryStream msdata)
	{
		name = proto_util.readString(msdata);
	}
}
}
