using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
/// <summary>
/// Reply 85/3: the result of refreshing the fairy, the fairy now and the free refreshes left.
/// </summary>
public class ConvoyRefreshFairyMsg_85_3 : BaseProto
{
	public ushort code;
	public byte fairy;
	public byte freeTimes;

	public static int getCode()
	{
		return 21763;
	}

	public void read(MemoryStream msdata)
	{
		code = proto_util.readUShort(msdata);
		fairy = proto_util.readUByte(msdata);
		freeTimes = proto_util.readUByte(msdata);
	}
}
}
