using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// One buff on a role: its id and level (layer), how it lasts (type 2 and 5 on time, val the
/// time), the stacked count, whether it is a debuff, and the interval of its timed effect.
/// Wire order: id, lvl, type, val, overlap, isDebuff, lastEffectTime.
/// </summary>
[Serializable]
public class PBuff : BaseProto
{
	public uint id;
	public byte lvl;
	public byte type;
	public uint val;
	public byte overlap;
	public byte isDebuff;
	public uint lastEffectTime;

	public void read(MemoryStream msdata)
	{
		id = proto_util.readUInt(msdata);
		lvl = proto_util.readUByte(msdata);
		type = proto_util.readUByte(msdata);
		val = proto_util.readUInt(msdata);
		overlap = proto_util.readUByte(msdata);
		isDebuff = proto_util.readUByte(msdata);
		lastEffectTime = proto_util.readUInt(msdata);
	}

	public static void readLoop(MemoryStream msdata, List<PBuff> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PBuff child = new PBuff();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
