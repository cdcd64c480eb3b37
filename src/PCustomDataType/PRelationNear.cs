using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// A role found near the player or by a search.
/// Wire order: roleId, name, job, lvl, vip, fightpoint, customIcon.
/// </summary>
[Serializable]
public class PRelationNear : BaseProto
{
	public ulong roleId;
	public string name = string.Empty;
	public byte job;
	public ushort lvl;
	public byte vip;
	public ulong fightpoint;
	public string customIcon = string.Empty;

	public void read(MemoryStream msdata)
	{
		roleId = proto_util.readULong(msdata);
		name = proto_util.readString(msdata);
		job = proto_util.readUByte(msdata);
		lvl = proto_util.readUShort(msdata);
		vip = proto_util.readUByte(msdata);
		fightpoint = proto_util.readULong(msdata);
		customIcon = proto_util.readString(msdata);
	}

	public static void readLoop(MemoryStream msdata, List<PRelationNear> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PRelationNear child = new PRelationNear();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
