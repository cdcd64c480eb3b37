using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
/// <summary>
/// Push 67/5: boxes opened today and the double-reward limit.
/// </summary>
public class DiggerOpenBoxTimesMsg_67_5 : BaseProto
{
	public ushort times;
	public byte doubleLimitTimes;

	public static int getCode()
	{
		return 17157;
	}

	public void read(MemoryStream msdata)
	{
		times = proto_util.readUShort(msdata);
		doubleLimitTimes = proto_util.readUByte(msdata);
	}
}
}
