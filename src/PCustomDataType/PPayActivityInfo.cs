using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// A pay activity: id, kind, tab name, text, value reached, when it runs and its tiers.
/// Wire order: id, type, tag, desc, value, startTime, endTime, data.
/// </summary>
[Serializable]
public class PPayActivityInfo : BaseProto
{
	public uint id;
	public byte type;
	public string tag = string.Empty;
	public string desc = string.Empty;
	public uint value;
	public uint startTime;
	public uint endTime;
	public List<PPayData> data = new List<PPayData>();

	public void read(MemoryStream msdata)
	{
		id = proto_util.readUInt(msdata);
		type = proto_util.readUByte(msdata);
		tag = proto_util.readString(msdata);
		desc = proto_util.readString(msdata);
		value = proto_util.readUInt(msdata);
		startTime = proto_util.readUInt(msdata);
		endTime = proto_util.readUInt(msdata);
		PPayData.readLoop(msdata, data);
	}

	public static void readLoop(MemoryStream msdata, List<PPayActivityInfo> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PPayActivityInfo child = new PPayActivityInfo();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
