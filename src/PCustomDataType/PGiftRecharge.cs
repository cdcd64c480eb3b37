using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// A recharge tier: its id and state (0 not reached, 1 can take, 2 taken).
/// Wire order: id, state.
/// </summary>
[Serializable]
public class PGiftRecharge : BaseProto
{
	public ushort id;
	public byte state;

	public void read(MemoryStream msdata)
	{
		id = proto_util.readUShort(msdata);
		state = proto_util.readUByte(msdata);
	}

	public static void readLoop(MemoryStream msdata, List<PGiftRecharge> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PGiftRecharge child = new PGiftRecharge();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
