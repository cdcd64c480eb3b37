/*
 * Carries one body slot's build data and converts it to and from a stream. read and write keep the
 * same field order, including gemList through the uint list helpers and the nested polish and mark
 * lists. DeepCopy relies on that symmetry to clone a slot.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// An equipment slot of the body and what has been built on it.
/// Wire order: pos, stren, strenRate, grade, refine, refineGrade, luck, luckExp, gemList, polishAttrs, marks.
/// </summary>
[Serializable]
public class PEquipPos : BaseProto
{
	public byte pos;
	public ushort stren;
	public byte strenRate;
	public byte grade;
	public uint refine;
	public byte refineGrade;
	public byte luck;
	public uint luckExp;
	public List<uint> gemList;
	public List<PPolish> polishAttrs;
	public List<PMarks> marks;

	/// <summary>
	/// The lists start empty so read can append to them and write can always count them.
	/// </summary>
	public PEquipPos()
	{
		gemList = new List<uint>();
		polishAttrs = new List<PPolish>();
		marks = new List<PMarks>();
	}

	public void read(MemoryStream msdata)
	{
		pos = proto_util.readUByte(msdata);
		stren = proto_util.readUShort(msdata);
		strenRate = proto_util.readUByte(msdata);
		grade = proto_util.readUByte(msdata);
		refine = proto_util.readUInt(msdata);
		refineGrade = proto_util.readUByte(msdata);
		luck = proto_util.readUByte(msdata);
		luckExp = proto_util.readUInt(msdata);
		proto_util.readLoopUInt(msdata, gemList);
		PPolish.readLoop(msdata, polishAttrs);
		PMarks.readLoop(msdata, marks);
	}

	public void write(MemoryStream msdata)
	{
		proto_util.writeUByte(msdata, pos);
		proto_util.writeUShort(msdata, stren);
		proto_util.writeUByte(msdata, strenRate);
		proto_util.writeUByte(msdata, grade);
		proto_util.writeUInt(msdata, refine);
		proto_util.writeUByte(msdata, refineGrade);
		proto_util.writeUByte(msdata, luck);
		proto_util.writeUInt(msdata, luckExp);
		proto_util.writeLoopUInt(msdata, gemList);
		PPolish.writeLoop(msdata, polishAttrs);
		PMarks.writeLoop(msdata, marks);
	}

	public static void readLoop(MemoryStream msdata, List<PEquipPos> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PEquipPos child = new PEquipPos();
			child.read(msdata);
			p.Add(child);
		}
	}

	/// <summary>
	/// Serializes this slot into a new stream, then rewinds to 0 so read starts at the first byte,
	/// and reads into a fresh instance. The copy gets its own lists, so editing its gems or marks
	/// leaves the original alone.
	/// </summary>
	public PEquipPos DeepCopy()
	{
		MemoryStream stream = new MemoryStream();
		this.write(stream);
		stream.Position = 0;
		PEquipPos newProto = new PEquipPos();
		newProto.read(stream);
		return newProto;
	}
}
}
