using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
/// <summary>
/// Reply 64/2: a challenge's result (1 won) and its reward.
/// </summary>
public class ChallengeGodResultMsg_64_2 : BaseProto
{
	public byte result;
	public List<PGoodsSimple> reward = new List<PGoodsSimple>();

	public static int getCode()
	{
		return 16386;
	}

	public void read(MemoryStream msdata)
	{
		result = proto_util.readUByte(msdata);
		PGoodsSimple.readLoop(msdata, reward);
	}
}
}
