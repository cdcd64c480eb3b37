using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// An imprint set into a fight spirit: its slot, its item and its level.
/// Wire order: pos, goodsId, lvl.
/// </summary>
[Serializable]
public class PImprint : BaseProto
{
	public byte pos;
	public uint goodsId;
	public ushort lvl;

	public void read(MemoryStream msdata)
	{
		pos = proto_util.readUByte(msdata);
		goodsId = proto_util.readUInt(msdata);
		lvl = proto_util.readUShort(msdata);
	}

	public static void readLoop(MemoryStream msdata, List<PImprint> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PImprint child = new PImprint();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
