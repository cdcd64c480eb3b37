/*
 * Decodes a quoted post from a stream into fields. readLoop collects many of them by reading a
 * short count and then each post in turn.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// The post that a forwarded post quotes.
/// Wire order: id, roleId, name, servId, job, sex, birthday, customIcon, time, content, pictures.
/// </summary>
[Serializable]
public class PZoneMomentForwardInfo : BaseProto
{
	public uint id;
	public ulong roleId;
	public string name = string.Empty;
	public ushort servId;
	public byte job;
	public byte sex;
	public uint birthday;
	public string customIcon = string.Empty;
	public uint time;
	public string content = string.Empty;
	public List<string> pictures = new List<string>();

	/// <summary>
	/// Each call consumes its field's bytes, so these calls must keep the wire order above. Moving
	/// or skipping one shifts every later field onto the wrong bytes.
	/// </summary>
	public void read(MemoryStream msdata)
	{
		id = proto_util.readUInt(msdata);
		roleId = proto_util.readULong(msdata);
		name = proto_util.readString(msdata);
		servId = proto_util.readUShort(msdata);
		job = proto_util.readUByte(msdata);
		sex = proto_util.readUByte(msdata);
		birthday = proto_util.readUInt(msdata);
		customIcon = proto_util.readString(msdata);
		time = proto_util.readUInt(msdata);
		content = proto_util.readString(msdata);
		// The picture strings are read last, through proto_util.readLoopString, into the list this
		// object already owns.
		proto_util.readLoopString(msdata, pictures);
	}

	/// <summary>
	/// Appends to p and never clears it. A count of zero or less runs no iterations and adds
	/// nothing.
	/// </summary>
	public static void readLoop(MemoryStream msdata, List<PZoneMomentForwardInfo> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PZoneMomentForwardInfo child = new PZoneMomentForwardInfo();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
