/*
 * Decodes a related role's data from a stream, singly or as a counted list through readLoop.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// A friend or other related role.
/// Wire order: roleId, name, job, sex, lvl, vip, isOnline, intimate, fightpoint, customIcon.
/// </summary>
[Serializable]
public class PRelationInfo : BaseProto
{
	public ulong roleId;
	public string name;
	public byte job;
	public byte sex;
	public ushort lvl;
	public byte vip;
	public byte isOnline;
	public uint intimate;
	public ulong fightpoint;
	public string customIcon;

	/// <summary>
	/// Strings start empty rather than null, so an instance that was never read still holds no null
	/// strings.
	/// </summary>
	public PRelationInfo()
	{
		name = string.Empty;
		customIcon = string.Empty;
	}

	/// <summary>
	/// Fields are read in wire order. name comes second and customIcon last, after the ulong
	/// fightpoint; every width must match or all later fields shift.
	/// </summary>
	public void read(MemoryStream msdata)
	{
		roleId = proto_util.readULong(msdata);
		name = proto_util.readString(msdata);
		job = proto_util.readUByte(msdata);
		sex = proto_util.readUByte(msdata);
		lvl = proto_util.readUShort(msdata);
		vip = proto_util.readUByte(msdata);
		isOnline = proto_util.readUByte(msdata);
		intimate = proto_util.readUInt(msdata);
		fightpoint = proto_util.readULong(msdata);
		customIcon = proto_util.readString(msdata);
	}

	public static void readLoop(MemoryStream msdata, List<PRelationInfo> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PRelationInfo child = new PRelationInfo();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
