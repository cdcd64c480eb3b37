using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
/// <summary>
/// Reply 3/60: the result of collecting the idle (off-hook) reward; 501 means nothing to collect.
/// </summary>
public class RoleGetOffHookRewardMsg_3_60 : BaseProto
{
	public ushort code;

	public static int getCode()
	{
		return 828;
	}

	public void read(MemoryStream msdata)
	{
		code = proto_util.readUShort(msdata);
	}
}
}
