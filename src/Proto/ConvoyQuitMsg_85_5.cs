using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
/// <summary>
/// Reply 85/5: the result of giving up the escort.
/// </summary>
public class ConvoyQuitMsg_85_5 : BaseProto
{
	public ushort code;

	public static int getCode()
	{
		return 21765;
	}

	public void read(MemoryStream msdata)
	{
		code = proto_util.readUShort(msdata);
	}
}
}
