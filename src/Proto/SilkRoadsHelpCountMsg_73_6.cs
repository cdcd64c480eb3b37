using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
/// <summary>
/// Push 73/6: the help requests left today.
/// </summary>
public class SilkRoadsHelpCountMsg_73_6 : BaseProto
{
	public byte count;

	public static int getCode()
	{
		return 18694;
	}

	public void read(MemoryStream msdata)
	{
		count = proto_util.readUByte(msdata);
	}
}
}
