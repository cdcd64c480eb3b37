using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
/// <summary>
/// Reply 85/9: the result of calling the best fairy and the fairy now.
/// </summary>
public class ConvoyCallMsg_85_9 : BaseProto
{
	public ushort code;
	public byte fairy;

	public static int getCode()
	{
		return 21769;
	}

	public void read(MemoryStream msdata)
	{
		code = proto_util.readUShort(msdata);
		fairy = proto_util.readUByte(msdata);
	}
}
}
