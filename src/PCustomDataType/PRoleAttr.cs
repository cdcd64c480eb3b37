/*
 * Decodes another role's profile and ends with a full combat attribute block. read takes the fixed
 * profile fields in order, then hands the same stream to attr.read, so the PBaseAttr layout
 * follows stageLevel directly. readLoop builds a counted list of such roles.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// Another role as shown in its info view: look and attributes.
/// Wire order: id, name, job, level, vip, exp, expFull, weapon, weaponStar, fashion, fashionStar, wing, wingAwakeLevel, customIcon, guildId, guildName, loveName, loveIntimate, charm, stageLevel, attr.
/// </summary>
[Serializable]
public class PRoleAttr : BaseProto
{
	public ulong id;
	public string name;
	public byte job;
	public ushort level;
	public byte vip;
	public ulong exp;
	public ulong expFull;
	public uint weapon;
	public byte weaponStar;
	public uint fashion;
	public byte fashionStar;
	public uint wing;
	public byte wingAwakeLevel;
	public string customIcon;
	public uint guildId;
	public string guildName;
	public string loveName;
	public uint loveIntimate;
	public uint charm;
	public uint stageLevel;
	public PBaseAttr attr;

	/// <summary>
	/// Strings start empty and attr is created here, so read can fill attr in place and an unread
	/// instance holds no null strings.
	/// </summary>
	public PRoleAttr()
	{
		name = string.Empty;
		customIcon = string.Empty;
		guildName = string.Empty;
		loveName = string.Empty;
		attr = new PBaseAttr();
	}

	public void read(MemoryStream msdata)
	{
		id = proto_util.readULong(msdata);
		name = proto_util.readString(msdata);
		job = proto_util.readUByte(msdata);
		level = proto_util.readUShort(msdata);
		vip = proto_util.readUByte(msdata);
		exp = proto_util.readULong(msdata);
		expFull = proto_util.readULong(msdata);
		weapon = proto_util.readUInt(msdata);
		weaponStar = proto_util.readUByte(msdata);
		fashion = proto_util.readUInt(msdata);
		fashionStar = proto_util.readUByte(msdata);
		wing = proto_util.readUInt(msdata);
		wingAwakeLevel = proto_util.readUByte(msdata);
		customIcon = proto_util.readString(msdata);
		guildId = proto_util.readUInt(msdata);
		guildName = proto_util.readString(msdata);
		loveName = proto_util.readString(msdata);
		loveIntimate = proto_util.readUInt(msdata);
		charm = proto_util.readUInt(msdata);
		stageLevel = proto_util.readUInt(msdata);
		// Must stay last: PBaseAttr reads its own fields in place, and in readLoop the next role
		// starts right after them.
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
