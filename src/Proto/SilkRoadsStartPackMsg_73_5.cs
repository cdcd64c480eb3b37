using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
/// <summary>
/// Reply 73/5: the result of starting to load.
/// </summary>
public class SilkRoadsStartPackMsg_73_5 : BaseProto
{
	public ushort code;

	public static int getCode()
	{
		return 18693;
	}

	public void read(MemoryStream msdata)
	{
		code = proto_util.readUShort(msdata);
	}
}
}
