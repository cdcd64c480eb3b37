using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// No user reads a field of it yet, so it carries no bytes; a list of it is the count alone.
/// </summary>
[Serializable]
public class PFootholdRoleInfo : BaseProto
{
	public void read(MemoryStream msdata)
	{
	}

	public static void readLoop(MemoryStream msdata, List<PFootholdRoleInfo> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PFootholdRoleInfo child = new PFootholdRoleInfo();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
