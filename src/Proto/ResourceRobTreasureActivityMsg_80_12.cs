using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
/// <summary>
/// Push 80/12: whether the sky-drop treasure activity is on.
/// </summary>
public class ResourceRobTreasureActivityMsg_80_12 : BaseProto
{
	public byte state;

	public static int getCode()
	{
		return 20492;
	}

	public void read(MemoryStream msdata)
	{
		state = proto_util.readUByte(msdata);
	}
}
}
