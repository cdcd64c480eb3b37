using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
/// <summary>
/// Push 80/7: whether the crystal double time is on (1).
/// </summary>
public class ResourceRobCrystalDoubleMsg_80_7 : BaseProto
{
	public byte state;

	public static int getCode()
	{
		return 20487;
	}

	public void read(MemoryStream msdata)
	{
		state = proto_util.readUByte(msdata);
	}
}
}
