using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
/// <summary>
/// Reply 80/2: the result of a draw, its reward and the draws left.
/// </summary>
public class ResourceRobDrawMsg_80_2 : BaseProto
{
	public ushort code;
	public List<PGoodsSimple> reward = new List<PGoodsSimple>();
	public byte count;

	public static int getCode()
	{
		return 20482;
	}

	public void read(MemoryStream msdata)
	{
		code = proto_util.readUShort(msdata);
		PGoodsSimple.readLoop(msdata, reward);
		count = proto_util.readUByte(msdata);
	}
}
}
