using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// An imprint treasure hunt: its id and when its next free draw comes (server time, seconds).
/// Wire order: id, nextFreeTime.
/// </summary>
[Serializable]
public class PImprintFind : BaseProto
{
	public uint id;
	public uint nextFreeTime;

	public void read(MemoryStream msdata)
	{
		id = proto_util.readUInt(msdata);
		nextFreeTime = proto_util.readUInt(msdata);
	}

	public static void readLoop(MemoryStream msdata, List<PImprintFind> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PImprintFind child = new PImprintFind();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
