/*
 * Decodes and encodes an item's equipment data: four fixed fields followed by four nested counted
 * lists. Each list is handled by its element type's readLoop and writeLoop. The constructor
 * creates the lists, so read can append into them and write never meets a null list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// The equipment data of an item.
/// Wire order: pos, transLvl, transExp, fightPoint, appraiseAttr, ringAttr, wingAttr, temper.
/// </summary>
[Serializable]
public class PEquip : BaseProto
{
	public byte pos;
	public byte transLvl;
	public uint transExp;
	public uint fightPoint;
	public List<PEquipAppraise> appraiseAttr;
	public List<PRingAttr> ringAttr;
	public List<PKeyValue> wingAttr;
	public List<PTemper> temper;

	public PEquip()
	{
		appraiseAttr = new List<PEquipAppraise>();
		ringAttr = new List<PRingAttr>();
		wingAttr = new List<PKeyValue>();
		temper = new List<PTemper>();
	}

	/// <summary>
	/// The lists are appended to, not cleared, so read expects a fresh instance; reading twice into
	/// one object would keep the first read's entries.
	/// </summary>
	public void read(MemoryStream msdata)
	{
		pos = proto_util.readUByte(msdata);
		transLvl = proto_util.readUByte(msdata);
		transExp = proto_util.readUInt(msdata);
		fightPoint = proto_util.readUInt(msdata);
		PEquipAppraise.readLoop(msdata, appraiseAttr);
		PRingAttr.readLoop(msdata, ringAttr);
		PKeyValue.readLoop(msdata, wingAttr);
		PTemper.readLoop(msdata, temper);
	}

	public void write(MemoryStream msdata)
	{
		proto_util.writeUByte(msdata, pos);
		proto_util.writeUByte(msdata, transLvl);
		proto_util.writeUInt(msdata, transExp);
		proto_util.writeUInt(msdata, fightPoint);
		PEquipAppraise.writeLoop(msdata, appraiseAttr);
		PRingAttr.writeLoop(msdata, ringAttr);
		PKeyValue.writeLoop(msdata, wingAttr);
		PTemper.writeLoop(msdata, temper);
	}

	public static void readLoop(MemoryStream msdata, List<PEquip> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PEquip child = new PEquip();
			child.read(msdata);
			p.Add(child);
		}
	}

	/// <summary>
	/// Writes Count as a short, so a list must hold at most 32767 equips for readLoop to get the
	/// same count back.
	/// </summary>
	public static void writeLoop(MemoryStream msdata, List<PEquip> p)
	{
		proto_util.writeShort(msdata, (short)p.Count);
		foreach (PEquip child in p)
		{
			child.write(msdata);
		}
	}
}
}
