using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
/// <summary>
/// Push 85/10: an escort's id, the roles that robbed it and the rob count.
/// </summary>
public class ConvoyUpdateBeRobbedTimesMsg_85_10 : BaseProto
{
	public ulong id;
	public List<ulong> robRoles = new List<ulong>();
	public byte times;

	public static int getCode()
	{
		return 21770;
	}

	public void read(MemoryStream msdata)
	{
		id = proto_util.readULong(msdata);
		proto_util.readLoopULong(msdata, robRoles);
		times = proto_util.readUByte(msdata);
	}
}
}
