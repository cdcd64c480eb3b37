using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// A visit or other act on the player's zone: who did it, what (type) and when.
/// Wire order: roleId, name, type, time.
/// </summary>
[Serializable]
public class PZoneLog : BaseProto
{
	public ulong roleId;
	public string name = string.Empty;
	public byte type;
	public uint time;

	public void read(MemoryStream msdata)
	{
		roleId = proto_util.readULong(msdata);
		name = proto_util.readString(msdata);
		type = proto_util.readUByte(msdata);
		time = proto_util.readUInt(msdata);
	}

	public static void readLoop(MemoryStream msdata, List<PZoneLog> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PZoneLog child = new PZoneLog();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
