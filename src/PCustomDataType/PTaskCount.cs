using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// The day's count of a kind of looped task: how many were taken (accept) of how many can be
/// (total). Wire order: type, accept, total.
/// </summary>
[Serializable]
public class PTaskCount : BaseProto
{
	public byte type;
	public ushort accept;
	public ushort total;

	public void read(MemoryStream msdata)
	{
		type = proto_util.readUByte(msdata);
		accept = proto_util.readUShort(msdata);
		total = proto_util.readUShort(msdata);
	}

	public static void readLoop(MemoryStream msdata, List<PTaskCount> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PTaskCount child = new PTaskCount();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
