/*
 * Converts a soul's five fields to and from a stream in the same order, and uses that round trip
 * to copy itself.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// A soul: its instance id, its table id, level, experience and slot.
/// Wire order: id, soulId, lvl, exp, pos.
/// </summary>
[Serializable]
public class PSoul : BaseProto
{
	public uint id;
	public uint soulId;
	public byte lvl;
	public uint exp;
	public byte pos;

	public void read(MemoryStream msdata)
	{
		id = proto_util.readUInt(msdata);
		soulId = proto_util.readUInt(msdata);
		lvl = proto_util.readUByte(msdata);
		exp = proto_util.readUInt(msdata);
		pos = proto_util.readUByte(msdata);
	}

	public void write(MemoryStream msdata)
	{
		proto_util.writeUInt(msdata, id);
		proto_util.writeUInt(msdata, soulId);
		proto_util.writeUByte(msdata, lvl);
		proto_util.writeUInt(msdata, exp);
		proto_util.writeUByte(msdata, pos);
	}

	/// <summary>
	/// Appends a counted list of souls to p; the count is a signed short.
	/// </summary>
	public static void readLoop(MemoryStream msdata, List<PSoul> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PSoul child = new PSoul();
			child.read(msdata);
			p.Add(child);
		}
	}

	/// <summary>
	/// Writes to a new stream, rewinds to 0 and reads into a fresh object. As all fields are
	/// values, the result equals the original field for field.
	/// </summary>
	public PSoul DeepCopy()
	{
		MemoryStream stream = new MemoryStream();
		this.write(stream);
		stream.Position = 0;
		PSoul newProto = new PSoul();
		newProto.read(stream);
		return newProto;
	}
}
}
