using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
/// <summary>
/// Reply 80/1: the resource fight's draw info (the first entry is used).
/// </summary>
public class ResourceRobInfoMsg_80_1 : BaseProto
{
	public List<PResourceRob> list = new List<PResourceRob>();

	public static int getCode()
	{
		return 20481;
	}

	public void read(MemoryStream msdata)
	{
		PResourceRob.readLoop(msdata, list);
	}
}
}
