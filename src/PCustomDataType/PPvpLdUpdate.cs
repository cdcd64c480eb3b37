using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>One changed value of the melee fight's record: kind (1 kills, 2 assists, 3 deaths, 4 roles, 5 title, 6 score, 7 damage bonus) and value.</summary>
[Serializable]
public class PPvpLdUpdate : BaseProto
{
	public byte type;
	public int val;

	public void read(MemoryStream msdata)
	{
		type = proto_util.readUByte(msdata);
		val = proto_util.readInt(msdata);
	}

	public static void readLoop(MemoryStream msdata, List<PPvpLdUpdate> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PPvpLdUpdate child = new PPvpLdUpdate();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
