using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// The role on a ranking row: who it is and its look.
/// Wire order: userid, name, job, lvl, vip, fightpoint, weapon, weaponStar, fashion, wing.
/// </summary>
[Serializable]
public class PRankRole : BaseProto
{
	public ulong userid;
	public string name = string.Empty;
	public byte job;
	public ushort lvl;
	public byte vip;
	public ulong fightpoint;
	public uint weapon;
	public byte weaponStar;
	public uint fashion;
	public uint wing;

	public void read(MemoryStream msdata)
	{
		userid = proto_util.readULong(msdata);
		name = proto_util.readString(msdata);
		job = proto_util.readUByte(msdata);
		lvl = proto_util.readUShort(msdata);
		vip = proto_util.readUByte(msdata);
		fightpoint = proto_util.readULong(msdata);
		weapon = proto_util.readUInt(msdata);
		weaponStar = proto_util.readUByte(msdata);
		fashion = proto_util.readUInt(msdata);
		wing = proto_util.readUInt(msdata);
	}

	public static void readLoop(MemoryStream msdata, List<PRankRole> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PRankRole child = new PRankRole();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
