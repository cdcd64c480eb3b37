using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// A summoned-boss record; the messages that carry it are read, but no code reads its fields.
/// </summary>
[Serializable]
public class PSummonLog : BaseProto
{
	public static void readLoop(MemoryStream msdata, List<PSummonLog> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			p.Add(new PSummonLog());
		}
	}
}
}
