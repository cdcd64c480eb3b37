using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// Another role as shown in its info view: look and attributes.
/// Wire order: id, name, job, weapon, weaponStar, fashion, fashionStar, wing, wingAwakeLevel, customIcon, attr.
/// </summary>
[Serializable]
public class PRoleAttr : BaseProto
{
	public ulong id;
	public string name;
	public byte job;
	public uint weapon;
	public byte weaponStar;
	public uint fashion;
	public byte fashionStar;
	public uint wing;
	public byte wingAwakeLevel;
	public string customIcon;
	public PBaseAttr attr;

	public PRoleAttr()
	{
		name = string.Empty;
		customIcon = string.Empty;
		attr = new PBaseAttr();
	}

	public void read(MemoryStream msdata)
	{
		id = proto_util.readULong(msdata);
		name = proto_util.readString(msdata);
		job = proto_util.readUByte(msdata);
		weapon = proto_util.readUInt(msdata);
		weaponStar = proto_util.readUByte(msdata);
		fashion = proto_util.readUInt(msdata);
		fashionStar = proto_util.readUByte(msdata);
		wing = proto_util.readUInt(msdata);
		wingAwakeLevel = proto_util.readUByte(msdata);
		customIcon = proto_util.readString(msdata);
		attr.read(msdata);
	}

	public static void readLoop(MemoryStream msdata, List<PRoleAttr> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PRoleAttr child = new PRoleAttr();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
