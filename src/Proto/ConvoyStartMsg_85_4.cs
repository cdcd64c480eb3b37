using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
/// <summary>
/// Reply 85/4: the result of starting an escort and the escorts left.
/// </summary>
public class ConvoyStartMsg_85_4 : BaseProto
{
	public ushort code;
	public byte restConvoyTimes;

	public static int getCode()
	{
		return 21764;
	}

	public void read(MemoryStream msdata)
	{
		code = proto_util.readUShort(msdata);
		restConvoyTimes = proto_util.readUByte(msdata);
	}
}
}
