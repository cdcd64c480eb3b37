using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
/// <summary>
/// Reply 67/4: the result of taking the dig reward.
/// </summary>
public class DiggerGetRewardMsg_67_4 : BaseProto
{
	public ushort code;

	public static int getCode()
	{
		return 17156;
	}

	public void read(MemoryStream msdata)
	{
		code = proto_util.readUShort(msdata);
	}
}
}
