/*
 * Decodes an owned pet from a stream, including three uint lists read after fightPoint, and a
 * counted list of pets through readLoop.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// A pet (trump) the role owns.
/// Wire order: id, trumpId, name, level, quality, evolution, fightPoint, skills, assist, equips.
/// </summary>
[Serializable]
public class PTrump : BaseProto
{
	public uint id;
	public uint trumpId;
	public string name;
	public ushort level;
	public ushort quality;
	public byte evolution;
	public ulong fightPoint;
	public List<uint> skills;
	public List<uint> assist;
	public List<uint> equips;

	/// <summary>
	/// Creates the lists so read can append to them. Reading into a used instance would keep its
	/// earlier entries.
	/// </summary>
	public PTrump()
	{
		name = string.Empty;
		skills = new List<uint>();
		assist = new List<uint>();
		equips = new List<uint>();
	}

	public void read(MemoryStream msdata)
	{
		id = proto_util.readUInt(msdata);
		trumpId = proto_util.readUInt(msdata);
		name = proto_util.readString(msdata);
		level = proto_util.readUShort(msdata);
		quality = proto_util.readUShort(msdata);
		evolution = proto_util.readUByte(msdata);
		fightPoint = proto_util.readULong(msdata);
		proto_util.readLoopUInt(msdata, skills);
		proto_util.readLoopUInt(msdata, assist);
		proto_util.readLoopUInt(msdata, equips);
	}

	public static void readLoop(MemoryStream msdata, List<PTrump> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PTrump child = new PTrump();
			child.read(msdata);
			p.Add(child);
		}
	}

	/// <summary>
	/// MemberwiseClone copies field values only, so the copy shares skills, assist and equips with
	/// the original. Adding a skill to one list shows in both, while changing level on the copy
	/// does not.
	/// </summary>
	public PTrump ShallowCopy()
	{
		return (PTrump)this.MemberwiseClone();
	}
}
}
