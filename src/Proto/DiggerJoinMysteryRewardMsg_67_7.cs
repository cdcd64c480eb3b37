using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
/// <summary>
/// Push 67/7: mystery box claims made and allowed, and the reward.
/// </summary>
public class DiggerJoinMysteryRewardMsg_67_7 : BaseProto
{
	public byte times;
	public byte maxTimes;
	public List<PGoodsSimple> reward = new List<PGoodsSimple>();

	public static int getCode()
	{
		return 17159;
	}

	public void read(MemoryStream msdata)
	{
		times = proto_util.readUByte(msdata);
		maxTimes = proto_util.readUByte(msdata);
		PGoodsSimple.readLoop(msdata, reward);
	}
}
}
