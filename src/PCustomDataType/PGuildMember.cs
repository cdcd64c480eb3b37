using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// A member of a guild; lastLogoutTime is 0 while the member is online.
/// Wire order: id, name, job, lvl, vip, position, devotion, totalDevotion, lastLogoutTime, silkRoadsForHelp.
/// </summary>
[Serializable]
public class PGuildMember : BaseProto
{
	public ulong id;
	public string name;
	public byte job;
	public ushort lvl;
	public byte vip;
	public byte position;
	public uint devotion;
	public uint totalDevotion;
	public uint lastLogoutTime;
	public byte silkRoadsForHelp;

	public PGuildMember()
	{
		name = string.Empty;
	}

	public void read(MemoryStream msdata)
	{
		id = proto_util.readULong(msdata);
		name = proto_util.readString(msdata);
		job = proto_util.readUByte(msdata);
		lvl = proto_util.readUShort(msdata);
		vip = proto_util.readUByte(msdata);
		position = proto_util.readUByte(msdata);
		devotion = proto_util.readUInt(msdata);
		totalDevotion = proto_util.readUInt(msdata);
		lastLogoutTime = proto_util.readUInt(msdata);
		silkRoadsForHelp = proto_util.readUByte(msdata);
	}

	public static void readLoop(MemoryStream msdata, List<PGuildMember> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PGuildMember child = new PGuildMember();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
