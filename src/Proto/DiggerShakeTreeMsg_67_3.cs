using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
/// <summary>
/// Reply 67/3: the result of shaking a tree and its reward.
/// </summary>
public class DiggerShakeTreeMsg_67_3 : BaseProto
{
	public ushort code;
	public List<PGoodsSimple> reward = new List<PGoodsSimple>();

	public static int getCode()
	{
		return 17155;
	}

	public void read(MemoryStream msdata)
	{
		code = proto_util.readUShort(msdata);
		PGoodsSimple.readLoop(msdata, reward);
	}
}
}
