using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
/// <summary>
/// Push 80/6: the crystals the player holds.
/// </summary>
public class ResourceRobCrystalCountMsg_80_6 : BaseProto
{
	public byte count;

	public static int getCode()
	{
		return 20486;
	}

	public void read(MemoryStream msdata)
	{
		count = proto_util.readUByte(msdata);
	}
}
}
