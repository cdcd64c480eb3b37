using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
/// <summary>
/// Push 80/4: the states of the resource items on the map (the first is shown).
/// </summary>
public class ResourceRobItemStateMsg_80_4 : BaseProto
{
	public List<byte> state = new List<byte>();

	public static int getCode()
	{
		return 20484;
	}

	public void read(MemoryStream msdata)
	{
		proto_util.readLoopUByte(msdata, state);
	}
}
}
