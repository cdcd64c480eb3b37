/*
 * Holds a combat attribute block and moves it to and from a stream field by field. read and write
 * walk the same fields in the same order with the same widths, so a write followed by a read on
 * the rewound stream yields equal values. readLoop decodes a counted list of blocks. Most fields
 * are uint, but hpCur and fightPoint use the ulong readers and writers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// The fighting attributes of a role, pet or mount.
/// Wire order: hpFull, mpFull, attPMin, attPMax, attMMin, attMMax, luck, defP, defM, defRe, hit, dodge, crit, flex, hurtReP, hurtReM, hurtRe, hurtP, hurtM, hurt, hurtFinal, speed, hurtFireWall, hurtThunder, hurtIceFrost, hpCur, mpCur, fightPoint.
/// </summary>
[Serializable]
public class PBaseAttr : BaseProto
{
	public uint hpFull;
	public uint mpFull;
	public uint attPMin;
	public uint attPMax;
	public uint attMMin;
	public uint attMMax;
	public uint luck;
	public uint defP;
	public uint defM;
	public uint defRe;
	public uint hit;
	public uint dodge;
	public uint crit;
	public uint flex;
	public uint hurtReP;
	public uint hurtReM;
	public uint hurtRe;
	public uint hurtP;
	public uint hurtM;
	public uint hurt;
	public uint hurtFinal;
	public uint speed;
	public uint hurtFireWall;
	public uint hurtThunder;
	public uint hurtIceFrost;
	public ulong hpCur;
	public uint mpCur;
	public ulong fightPoint;

	/// <summary>
	/// Fills every field from the stream's current position. One misplaced or mis-sized field would
	/// shift every value read after it.
	/// </summary>
	public void read(MemoryStream msdata)
	{
		hpFull = proto_util.readUInt(msdata);
		mpFull = proto_util.readUInt(msdata);
		attPMin = proto_util.readUInt(msdata);
		attPMax = proto_util.readUInt(msdata);
		attMMin = proto_util.readUInt(msdata);
		attMMax = proto_util.readUInt(msdata);
		luck = proto_util.readUInt(msdata);
		defP = proto_util.readUInt(msdata);
		defM = proto_util.readUInt(msdata);
		defRe = proto_util.readUInt(msdata);
		hit = proto_util.readUInt(msdata);
		dodge = proto_util.readUInt(msdata);
		crit = proto_util.readUInt(msdata);
		flex = proto_util.readUInt(msdata);
		hurtReP = proto_util.readUInt(msdata);
		hurtReM = proto_util.readUInt(msdata);
		hurtRe = proto_util.readUInt(msdata);
		hurtP = proto_util.readUInt(msdata);
		hurtM = proto_util.readUInt(msdata);
		hurt = proto_util.readUInt(msdata);
		hurtFinal = proto_util.readUInt(msdata);
		speed = proto_util.readUInt(msdata);
		hurtFireWall = proto_util.readUInt(msdata);
		hurtThunder = proto_util.readUInt(msdata);
		hurtIceFrost = proto_util.readUInt(msdata);
		hpCur = proto_util.readULong(msdata);
		mpCur = proto_util.readUInt(msdata);
		fightPoint = proto_util.readULong(msdata);
	}

	/// <summary>
	/// Mirrors read step for step. A field added to one must be added at the same place, with the
	/// same width, to the other.
	/// </summary>
	public void write(MemoryStream msdata)
	{
		proto_util.writeUInt(msdata, hpFull);
		proto_util.writeUInt(msdata, mpFull);
		proto_util.writeUInt(msdata, attPMin);
		proto_util.writeUInt(msdata, attPMax);
		proto_util.writeUInt(msdata, attMMin);
		proto_util.writeUInt(msdata, attMMax);
		proto_util.writeUInt(msdata, luck);
		proto_util.writeUInt(msdata, defP);
		proto_util.writeUInt(msdata, defM);
		proto_util.writeUInt(msdata, defRe);
		proto_util.writeUInt(msdata, hit);
		proto_util.writeUInt(msdata, dodge);
		proto_util.writeUInt(msdata, crit);
		proto_util.writeUInt(msdata, flex);
		proto_util.writeUInt(msdata, hurtReP);
		proto_util.writeUInt(msdata, hurtReM);
		proto_util.writeUInt(msdata, hurtRe);
		proto_util.writeUInt(msdata, hurtP);
		proto_util.writeUInt(msdata, hurtM);
		proto_util.writeUInt(msdata, hurt);
		proto_util.writeUInt(msdata, hurtFinal);
		proto_util.writeUInt(msdata, speed);
		proto_util.writeUInt(msdata, hurtFireWall);
		proto_util.writeUInt(msdata, hurtThunder);
		proto_util.writeUInt(msdata, hurtIceFrost);
		proto_util.writeULong(msdata, hpCur);
		proto_util.writeUInt(msdata, mpCur);
		proto_util.writeULong(msdata, fightPoint);
	}

	/// <summary>
	/// Reads a signed 16-bit count, then that many blocks, appending each to p without clearing it.
	/// A count of 0 or below adds nothing.
	/// </summary>
	public static void readLoop(MemoryStream msdata, List<PBaseAttr> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PBaseAttr child = new PBaseAttr();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
