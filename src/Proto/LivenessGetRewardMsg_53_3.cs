using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
/// <summary>
/// Reply 53/3: the result of taking a liveness reward and its id.
/// </summary>
public class LivenessGetRewardMsg_53_3 : BaseProto
{
	public ushort code;
	public ushort id;

	public static int getCode()
	{
		return 13571;
	}

	public void read(MemoryStream msdata)
	{
		code = proto_util.readUShort(msdata);
		id = proto_util.readUShort(msdata);
	}
}
}
