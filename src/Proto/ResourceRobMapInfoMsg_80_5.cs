using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
/// <summary>
/// Reply 80/5: the map of the running treasure rob.
/// </summary>
public class ResourceRobMapInfoMsg_80_5 : BaseProto
{
	public uint mapid;

	public static int getCode()
	{
		return 20485;
	}

	public void read(MemoryStream msdata)
	{
		mapid = proto_util.readUInt(msdata);
	}
}
}
