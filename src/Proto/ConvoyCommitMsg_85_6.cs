using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
/// <summary>
/// Reply 85/6: the result of handing in the escort.
/// </summary>
public class ConvoyCommitMsg_85_6 : BaseProto
{
	public ushort code;

	public static int getCode()
	{
		return 21766;
	}

	public void read(MemoryStream msdata)
	{
		code = proto_util.readUShort(msdata);
	}
}
}
