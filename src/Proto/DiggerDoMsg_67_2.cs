using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
/// <summary>
/// Reply 67/2: the result of digging with a treasure map goods and what was found.
/// </summary>
public class DiggerDoMsg_67_2 : BaseProto
{
	public ushort code;
	public uint goods;
	public List<PDiggerTreasure> list = new List<PDiggerTreasure>();

	public static int getCode()
	{
		return 17154;
	}

	public void read(MemoryStream msdata)
	{
		code = proto_util.readUShort(msdata);
		goods = proto_util.readUInt(msdata);
		PDiggerTreasure.readLoop(msdata, list);
	}
}
}
