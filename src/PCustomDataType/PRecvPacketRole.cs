using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// One claim of a red envelope: who took it, their job and name, when, and how much.
/// Wire order: roleId, job, name, time, diam.
/// </summary>
[Serializable]
public class PRecvPacketRole : BaseProto
{
	public ulong roleId;
	public byte job;
	public string name = string.Empty;
	public uint time;
	public uint diam;

	public void read(MemoryStream msdata)
	{
		roleId = proto_util.readULong(msdata);
		job = proto_util.readUByte(msdata);
		name = proto_util.readString(msdata);
		time = proto_util.readUInt(msdata);
		diam = proto_util.readUInt(msdata);
	}

	public static void readLoop(MemoryStream msdata, List<PRecvPacketRole> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PRecvPacketRole child = new PRecvPacketRole();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
