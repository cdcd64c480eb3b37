using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
/// <summary>
/// Push 85/2: whether the double escort reward is on.
/// </summary>
public class ConvoyDoubleStateMsg_85_2 : BaseProto
{
	public byte state;

	public static int getCode()
	{
		return 21762;
	}

	public void read(MemoryStream msdata)
	{
		state = proto_util.readUByte(msdata);
	}
}
}
