using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// When a summoned boss of a kind comes next, as hour and minute.
/// Wire order: bossType, hour, min.
/// </summary>
[Serializable]
public class PSummonNextTime : BaseProto
{
	public byte bossType;
	public byte hour;
	public byte min;

	public void read(MemoryStream msdata)
	{
		bossType = proto_util.readUByte(msdata);
		hour = proto_util.readUByte(msdata);
		min = proto_util.readUByte(msdata);
	}

	public static void readLoop(MemoryStream msdata, List<PSummonNextTime> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PSummonNextTime child = new PSummonNextTime();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
