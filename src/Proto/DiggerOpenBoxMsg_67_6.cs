using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
/// <summary>
/// Reply 67/6: the result of opening a box and its reward.
/// </summary>
public class DiggerOpenBoxMsg_67_6 : BaseProto
{
	public ushort code;
	public List<PGoodsSimple> reward = new List<PGoodsSimple>();

	public static int getCode()
	{
		return 17158;
	}

	public void read(MemoryStream msdata)
	{
		code = proto_util.readUShort(msdata);
		PGoodsSimple.readLoop(msdata, reward);
	}
}
}
