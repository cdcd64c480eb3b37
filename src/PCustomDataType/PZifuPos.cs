using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// One rune slot: its type (1 common, 2 diamond), state (0 empty, 1 grey) and the goods in it. Wire order: type, state, data.
/// </summary>
[Serializable]
public class PZifuPos : BaseProto
{
	public byte type;
	public byte state;
	public List<PGoodsSimple> data = new List<PGoodsSimple>();

	public void read(MemoryStream msdata)
	{
		type = proto_util.readUByte(msdata);
		state = proto_util.readUByte(msdata);
		PGoodsSimple.readLoop(msdata, data);
	}

	public static void readLoop(MemoryStream msdata, List<PZifuPos> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PZifuPos child = new PZifuPos();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
