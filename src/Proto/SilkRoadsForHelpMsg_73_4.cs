using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
/// <summary>
/// Reply 73/4: the result of asking for help with a box.
/// </summary>
public class SilkRoadsForHelpMsg_73_4 : BaseProto
{
	public ushort code;

	public static int getCode()
	{
		return 18692;
	}

	public void read(MemoryStream msdata)
	{
		code = proto_util.readUShort(msdata);
	}
}
}
