using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// A robot player: its look and fighting data, for a stand-in opponent or teammate. Wire order: userid,
/// name, job, sex, weapon, weaponStar, fashion, wing, attr, skills, skillRefine, trumpList, x, y.
/// </summary>
[Serializable]
public class PRobot : BaseProto
{
	public ulong userid;
	public string name;
	public byte job;
	public byte sex;
	public uint weapon;
	public byte weaponStar;
	public uint fashion;
	public uint wing;
	public PBaseAttr attr = new PBaseAttr();
	public List<uint> skills = new List<uint>();
	public List<uint> skillRefine = new List<uint>();
	public List<PTrumpSetInfo> trumpList = new List<PTrumpSetInfo>();
	public ushort x;
	public ushort y;

	public void read(MemoryStream msdata)
	{
		userid = proto_util.readULong(msdata);
		name = proto_util.readString(msdata);
		job = proto_util.readUByte(msdata);
		sex = proto_util.readUByte(msdata);
		weapon = proto_util.readUInt(msdata);
		weaponStar = proto_util.readUByte(msdata);
		fashion = proto_util.readUInt(msdata);
		wing = proto_util.readUInt(msdata);
		attr.read(msdata);
		proto_util.readLoopUInt(msdata, skills);
		proto_util.readLoopUInt(msdata, skillRefine);
		PTrumpSetInfo.readLoop(msdata, trumpList);
		x = proto_util.readUShort(msdata);
		y = proto_util.readUShort(msdata);
	}

	public static void readLoop(MemoryStream msdata, List<PRobot> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PRobot child = new PRobot();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
