using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// A contract line the player has advanced: its kind, level and count.
/// Wire order: type, lvl, n.
/// </summary>
[Serializable]
public class PContract : BaseProto
{
	public byte type;
	public byte lvl;
	public ushort n;

	public void read(MemoryStream msdata)
	{
		type = proto_util.readUByte(msdata);
		lvl = proto_util.readUByte(msdata);
		n = proto_util.readUShort(msdata);
	}

	public static void readLoop(MemoryStream msdata, List<PContract> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PContract child = new PContract();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
