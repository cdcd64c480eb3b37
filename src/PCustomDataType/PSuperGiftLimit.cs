using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// A new limit of a gift pack tier: the pack, the tier, its buy limit and the VIP level needed.
/// Wire order: id, index, limit, vip.
/// </summary>
[Serializable]
public class PSuperGiftLimit : BaseProto
{
	public uint id;
	public byte index;
	public byte limit;
	public byte vip;

	public void read(MemoryStream msdata)
	{
		id = proto_util.readUInt(msdata);
		index = proto_util.readUByte(msdata);
		limit = proto_util.readUByte(msdata);
		vip = proto_util.readUByte(msdata);
	}

	public static void readLoop(MemoryStream msdata, List<PSuperGiftLimit> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PSuperGiftLimit child = new PSuperGiftLimit();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
