using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
/// <summary>
/// Reply 73/3: the result of sending the caravan off.
/// </summary>
public class SilkRoadsStartMsg_73_3 : BaseProto
{
	public ushort code;

	public static int getCode()
	{
		return 18691;
	}

	public void read(MemoryStream msdata)
	{
		code = proto_util.readUShort(msdata);
	}
}
}
