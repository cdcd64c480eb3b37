using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
/// <summary>
/// Reply 73/2: the result of loading a box and the goods it paid.
/// </summary>
public class SilkRoadsPackMsg_73_2 : BaseProto
{
	public ushort code;
	public List<PGoodsSimple> reward = new List<PGoodsSimple>();

	public static int getCode()
	{
		return 18690;
	}

	public void read(MemoryStream msdata)
	{
		code = proto_util.readUShort(msdata);
		PGoodsSimple.readLoop(msdata, reward);
	}
}
}
