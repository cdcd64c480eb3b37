using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// A spending target of the buy-limit activity: its id (the amount to reach), the items it gives and whether they were taken (1).
/// Wire order: id, items, state.
/// </summary>
[Serializable]
public class PBuyTarget : BaseProto
{
	public uint id;
	public List<PGoodsSimple> items = new List<PGoodsSimple>();
	public byte state;

	public void read(MemoryStream msdata)
	{
		id = proto_util.readUInt(msdata);
		PGoodsSimple.readLoop(msdata, items);
		state = proto_util.readUByte(msdata);
	}

	public static void readLoop(MemoryStream msdata, List<PBuyTarget> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PBuyTarget child = new PBuyTarget();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
