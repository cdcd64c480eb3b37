using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
/// <summary>
/// Push 80/10: an event started (type 1 the treasure rob) and its id.
/// </summary>
public class ResourceRobStartMsg_80_10 : BaseProto
{
	public byte type;
	public byte id;

	public static int getCode()
	{
		return 20490;
	}

	public void read(MemoryStream msdata)
	{
		type = proto_util.readUByte(msdata);
		id = proto_util.readUByte(msdata);
	}
}
}
