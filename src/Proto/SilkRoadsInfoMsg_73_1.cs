using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
/// <summary>
/// Reply 73/1: a role's caravan run and whether its view opens (flag).
/// </summary>
public class SilkRoadsInfoMsg_73_1 : BaseProto
{
	public PSilkRoads info = new PSilkRoads();
	public byte flag;

	public static int getCode()
	{
		return 18689;
	}

	public void read(MemoryStream msdata)
	{
		info.read(msdata);
		flag = proto_util.readUByte(msdata);
	}
}
}
