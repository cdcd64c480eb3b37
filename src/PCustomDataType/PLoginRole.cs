using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// A role of the account on the chosen server, as the login reply lists it.
/// Wire order: id, name, job, sex, level.
/// </summary>
[Serializable]
public class PLoginRole : BaseProto
{
	public ulong id;
	public string name;
	public byte job;
	public byte sex;
	public ushort level;

	public PLoginRole()
	{
		name = string.Empty;
	}

	public void read(MemoryStream msdata)
	{
		id = proto_util.readULong(msdata);
		name = proto_util.readString(msdata);
		job = proto_util.readUByte(msdata);
		sex = proto_util.readUByte(msdata);
		level = proto_util.readUShort(msdata);
	}

	public static void readLoop(MemoryStream msdata, List<PLoginRole> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PLoginRole child = new PLoginRole();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
