using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// A message left in a personal zone, and the name it answers.
/// Wire order: id, roleId, name, job, sex, birthday, customIcon, message, replyName, time.
/// </summary>
[Serializable]
public class PZoneMessage : BaseProto
{
	public uint id;
	public ulong roleId;
	public string name = string.Empty;
	public byte job;
	public byte sex;
	public uint birthday;
	public string customIcon = string.Empty;
	public string message = string.Empty;
	public string replyName = string.Empty;
	public uint time;

	public void read(MemoryStream msdata)
	{
		id = proto_util.readUInt(msdata);
		roleId = proto_util.readULong(msdata);
		name = proto_util.readString(msdata);
		job = proto_util.readUByte(msdata);
		sex = proto_util.readUByte(msdata);
		birthday = proto_util.readUInt(msdata);
		customIcon = proto_util.readString(msdata);
		message = proto_util.readString(msdata);
		replyName = proto_util.readString(msdata);
		time = proto_util.readUInt(msdata);
	}

	public static void readLoop(MemoryStream msdata, List<PZoneMessage> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PZoneMessage child = new PZoneMessage();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
