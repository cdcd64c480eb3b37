using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// A companion's current and full hp.
/// Wire order: id, hp, hpFull.
/// </summary>
[Serializable]
public class PPetHp : BaseProto
{
	public uint id;
	public ulong hp;
	public ulong hpFull;

	public void read(MemoryStream msdata)
	{
		id = proto_util.readUInt(msdata);
		hp = proto_util.readULong(msdata);
		hpFull = proto_util.readULong(msdata);
	}

	public static void readLoop(MemoryStream msdata, List<PPetHp> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PPetHp child = new PPetHp();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
