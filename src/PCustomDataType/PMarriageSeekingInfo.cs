using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// A post on the love seeking board, and whether the player follows it.
/// Wire order: id, name, job, lvl, note, isHeartbeat.
/// </summary>
[Serializable]
public class PMarriageSeekingInfo : BaseProto
{
	public ulong id;
	public string name = string.Empty;
	public byte job;
	public ushort lvl;
	public string note = string.Empty;
	public byte isHeartbeat;

	public void read(MemoryStream msdata)
	{
		id = proto_util.readULong(msdata);
		name = proto_util.readString(msdata);
		job = proto_util.readUByte(msdata);
		lvl = proto_util.readUShort(msdata);
		note = proto_util.readString(msdata);
		isHeartbeat = proto_util.readUByte(msdata);
	}

	public static void readLoop(MemoryStream msdata, List<PMarriageSeekingInfo> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PMarriageSeekingInfo child = new PMarriageSeekingInfo();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
