using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// A rebate of the zero-price gift: the day it comes on, the goods and count, its state (0 not yet, 1 can take, 2 taken).
/// Wire order: day, goodsId, num, state.
/// </summary>
[Serializable]
public class PZeroReturn : BaseProto
{
	public ushort day;
	public uint goodsId;
	public uint num;
	public byte state;

	public void read(MemoryStream msdata)
	{
		day = proto_util.readUShort(msdata);
		goodsId = proto_util.readUInt(msdata);
		num = proto_util.readUInt(msdata);
		state = proto_util.readUByte(msdata);
	}

	public static void readLoop(MemoryStream msdata, List<PZeroReturn> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PZeroReturn child = new PZeroReturn();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
