/*
 * Decodes one guild detail record from a MemoryStream, reading each field where the stream stands,
 * so the reads must keep the sender's field order. readLoop reads a short count, then that many
 * records.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// The guild details next to its base record: creator, fund, settings and counts.
/// Wire order: creatorName, fund, lvlLimit, autoAcceptStudent, studentLvl, studentNum, activeValue, secondChairmanNum, eliteNum, health, onlineNum.
/// </summary>
[Serializable]
public class PGuildOtherInfo : BaseProto
{
	public string creatorName;
	public uint fund;
	public ushort lvlLimit;
	public byte autoAcceptStudent;
	public ushort studentLvl;
	public byte studentNum;
	public uint activeValue;
	public byte secondChairmanNum;
	public byte eliteNum;
	public byte health;
	public ushort onlineNum;

	public PGuildOtherInfo()
	{
		// Keeps creatorName non-null before read runs.
		creatorName = string.Empty;
	}

	public void read(MemoryStream msdata)
	{
		creatorName = proto_util.readString(msdata);
		fund = proto_util.readUInt(msdata);
		// Takes one byte off the stream, so lvlLimit holds 0 to 255 here although it is declared
		// ushort.
		lvlLimit = proto_util.readUByte(msdata);
		autoAcceptStudent = proto_util.readUByte(msdata);
		studentLvl = proto_util.readUShort(msdata);
		studentNum = proto_util.readUByte(msdata);
		activeValue = proto_util.readUInt(msdata);
		secondChairmanNum = proto_util.readUByte(msdata);
		eliteNum = proto_util.readUByte(msdata);
		health = proto_util.readUByte(msdata);
		onlineNum = proto_util.readUShort(msdata);
	}

	public static void readLoop(MemoryStream msdata, List<PGuildOtherInfo> p)
	{
		// A count of zero or less adds nothing, and records are appended to p after whatever it
		// already holds.
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PGuildOtherInfo child = new PGuildOtherInfo();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
