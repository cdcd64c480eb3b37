using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// A role the player talked with that is not a friend.
/// Wire order: roleId, name, job, lvl, isOnline, vip, fightPoint, customIcon.
/// </summary>
[Serializable]
public class PStranger : BaseProto
{
	public ulong roleId;
	public string name = string.Empty;
	public byte job;
	public ushort lvl;
	public bool isOnline;
	public byte vip;
	public ulong fightPoint;
	public string customIcon = string.Empty;

	public void read(MemoryStream msdata)
	{
		roleId = proto_util.readULong(msdata);
		name = proto_util.readString(msdata);
		job = proto_util.readUByte(msdata);
		lvl = proto_util.readUShort(msdata);
		isOnline = proto_util.readBool(msdata);
		vip = proto_util.readUByte(msdata);
		fightPoint = proto_util.readULong(msdata);
		customIcon = proto_util.readString(msdata);
	}

	public static void readLoop(MemoryStream msdata, List<PStranger> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PStranger child = new PStranger();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
