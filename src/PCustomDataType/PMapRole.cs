using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// A role's look on the map: job, weapon, fashion and wing with their stars, and name.
/// Wire order: job, name, weapon, weaponStar, fashion, fashionStar, wing, wingAwakeLevel.
/// </summary>
[Serializable]
public class PMapRole : BaseProto
{
	public byte job;
	public string name = string.Empty;
	public uint weapon;
	public byte weaponStar;
	public uint fashion;
	public byte fashionStar;
	public uint wing;
	public byte wingAwakeLevel;

	public void read(MemoryStream msdata)
	{
		job = proto_util.readUByte(msdata);
		name = proto_util.readString(msdata);
		weapon = proto_util.readUInt(msdata);
		weaponStar = proto_util.readUByte(msdata);
		fashion = proto_util.readUInt(msdata);
		fashionStar = proto_util.readUByte(msdata);
		wing = proto_util.readUInt(msdata);
		wingAwakeLevel = proto_util.readUByte(msdata);
	}

	public static void readLoop(MemoryStream msdata, List<PMapRole> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PMapRole child = new PMapRole();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
