using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// A role that asked to be the player's friend, and when.
/// Wire order: roleId, name, job, lvl, vip, fightpoint, customIcon, time.
/// </summary>
[Serializable]
public class PRelationApply : BaseProto
{
	public ulong roleId;
	public string name = string.Empty;
	public byte job;
	public ushort lvl;
	public byte vip;
	public ulong fightpoint;
	public string customIcon = string.Empty;
	public uint time;

	public void read(MemoryStream msdata)
	{
		roleId = proto_util.readULong(msdata);
		name = proto_util.readString(msdata);
		job = proto_util.readUByte(msdata);
		lvl = proto_util.readUShort(msdata);
		vip = proto_util.readUByte(msdata);
		fightpoint = proto_util.readULong(msdata);
		customIcon = proto_util.readString(msdata);
		time = proto_util.readUInt(msdata);
	}

	public static void readLoop(MemoryStream msdata, List<PRelationApply> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PRelationApply child = new PRelationApply();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
