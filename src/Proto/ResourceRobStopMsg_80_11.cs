using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
/// <summary>
/// Push 80/11: an event stopped (type 1 the treasure rob).
/// </summary>
public class ResourceRobStopMsg_80_11 : BaseProto
{
	public byte type;

	public static int getCode()
	{
		return 20491;
	}

	public void read(MemoryStream msdata)
	{
		type = proto_util.readUByte(msdata);
	}
}
}
