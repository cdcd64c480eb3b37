using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
/// <summary>
/// Reply 85/12: the result of flying to an escort one helps.
/// </summary>
public class ConvoyFlyToMeMsg_85_12 : BaseProto
{
	public ushort code;

	public static int getCode()
	{
		return 21772;
	}

	public void read(MemoryStream msdata)
	{
		code = proto_util.readUShort(msdata);
	}
}
}
