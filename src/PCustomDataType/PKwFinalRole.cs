using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// A tournament finalist: id, name, level, job, fight power, team, and the looks (baseData) the town
/// figure of the champion is built from. Wire order: id, name, lvl, job, fight, team_id, baseData.
/// </summary>
[Serializable]
public class PKwFinalRole : BaseProto
{
	public ulong id;
	public string name;
	public ushort lvl;
	public byte job;
	public uint fight;
	public ulong team_id;
	public BaseData baseData = new BaseData();

	/// <summary>Role then equipment.</summary>
	[Serializable]
	public class BaseData
	{
		public RoleData role = new RoleData();
		public EquipData equip = new EquipData();

		public void read(MemoryStream msdata)
		{
			role.read(msdata);
			equip.read(msdata);
		}
	}

	/// <summary>Wire order: role_id, role_name, role_level, job, sex, sid.</summary>
	[Serializable]
	public class RoleData
	{
		public ulong role_id;
		public string role_name;
		public ushort role_level;
		public byte job;
		public byte sex;
		public ushort sid;

		public void read(MemoryStream msdata)
		{
			role_id = proto_util.readULong(msdata);
			role_name = proto_util.readString(msdata);
			role_level = proto_util.readUShort(msdata);
			job = proto_util.readUByte(msdata);
			sex = proto_util.readUByte(msdata);
			sid = proto_util.readUShort(msdata);
		}
	}

	/// <summary>The weapon, then the fashion pieces.</summary>
	[Serializable]
	public class EquipData
	{
		public uint weapon_id;
		public FashionData fashion = new FashionData();

		public void read(MemoryStream msdata)
		{
			weapon_id = proto_util.readUInt(msdata);
			fashion.read(msdata);
		}
	}

	/// <summary>Wire order: upper_cloth_id, coat_id, pants_id, underwear_id, mount_id, cuff_id.</summary>
	[Serializable]
	public class FashionData
	{
		public uint upper_cloth_id;
		public uint coat_id;
		public uint pants_id;
		public uint underwear_id;
		public uint mount_id;
		public uint cuff_id;

		public void read(MemoryStream msdata)
		{
			upper_cloth_id = proto_util.readUInt(msdata);
			coat_id = proto_util.readUInt(msdata);
			pants_id = proto_util.readUInt(msdata);
			underwear_id = proto_util.readUInt(msdata);
			mount_id = proto_util.readUInt(msdata);
			cuff_id = proto_util.readUInt(msdata);
		}
	}

	public void read(MemoryStream msdata)
	{
		id = proto_util.readULong(msdata);
		name = proto_util.readString(msdata);
		lvl = proto_util.readUShort(msdata);
		job = proto_util.readUByte(msdata);
		fight = proto_util.readUInt(msdata);
		team_id = proto_util.readULong(msdata);
		baseData.read(msdata);
	}

	public static void readLoop(MemoryStream msdata, List<PKwFinalRole> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PKwFinalRole child = new PKwFinalRole();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
