using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// A friend who can be taken along to guard the sect: who he is and his look. flag 1 marks one already
/// out. Wire order: roleId, name, job, sex, level, vip, fightPoint, flag, weapon, weaponStar, fashion,
/// fashionStar, wing, wingAwakeLevel, trumpList.
/// </summary>
[Serializable]
public class PDefendTeammate : BaseProto
{
	public ulong roleId;
	public string name;
	public byte job;
	public byte sex;
	public ushort level;
	public byte vip;
	public uint fightPoint;
	public byte flag;
	public uint weapon;
	public byte weaponStar;
	public uint fashion;
	public byte fashionStar;
	public uint wing;
	public byte wingAwakeLevel;
	public List<PTrumpSetSnapshot> trumpList = new List<PTrumpSetSnapshot>();

	public void read(MemoryStream msdata)
	{
		roleId = proto_util.readULong(msdata);
		name = proto_util.readString(msdata);
		job = proto_util.readUByte(msdata);
		sex = proto_util.readUByte(msdata);
		level = proto_util.readUShort(msdata);
		vip = proto_util.readUByte(msdata);
		fightPoint = proto_util.readUInt(msdata);
		flag = proto_util.readUByte(msdata);
		weapon = proto_util.readUInt(msdata);
		weaponStar = proto_util.readUByte(msdata);
		fashion = proto_util.readUInt(msdata);
		fashionStar = proto_util.readUByte(msdata);
		wing = proto_util.readUInt(msdata);
		wingAwakeLevel = proto_util.readUByte(msdata);
		PTrumpSetSnapshot.readLoop(msdata, trumpList);
	}

	public static void readLoop(MemoryStream msdata, List<PDefendTeammate> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PDefendTeammate child = new PDefendTeammate();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
