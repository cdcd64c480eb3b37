using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// A pet in a battle group (set), with its attributes and current hp.
/// Wire order: set, id, trumpId, name, level, quality, evolution, fightPoint, skills, hp, attr.
/// </summary>
[Serializable]
public class PTrumpSetInfo : BaseProto
{
	public byte set;
	public uint id;
	public uint trumpId;
	public string name;
	public ushort level;
	public ushort quality;
	public byte evolution;
	public ulong fightPoint;
	public List<uint> skills;
	public ulong hp;
	public PBaseAttr attr;

	public PTrumpSetInfo()
	{
		name = string.Empty;
		skills = new List<uint>();
		attr = new PBaseAttr();
	}

	public void read(MemoryStream msdata)
	{
		set = proto_util.readUByte(msdata);
		id = proto_util.readUInt(msdata);
		trumpId = proto_util.readUInt(msdata);
		name = proto_util.readString(msdata);
		level = proto_util.readUShort(msdata);
		quality = proto_util.readUShort(msdata);
		evolution = proto_util.readUByte(msdata);
		fightPoint = proto_util.readULong(msdata);
		proto_util.readLoopUInt(msdata, skills);
		hp = proto_util.readULong(msdata);
		attr.read(msdata);
	}

	public static void readLoop(MemoryStream msdata, List<PTrumpSetInfo> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PTrumpSetInfo child = new PTrumpSetInfo();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
