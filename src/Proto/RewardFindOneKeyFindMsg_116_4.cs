/*
 * Decodes a ushort code followed by a list of PGoodsSimple reward entries.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto
{
	public class RewardFindOneKeyFindMsg_116_4 : BaseProto
	{
		public ushort code;

		public List<PCustomDataType.PGoodsSimple> reward;

		public RewardFindOneKeyFindMsg_116_4()
		{
			// reward is created here so read can hand it to readLoop.
			reward = new List<PCustomDataType.PGoodsSimple>();
		}

		public static int getCode()
		{
			// 29700 is 116 × 256 + 4.
			return 29700;
		}

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			PCustomDataType.PGoodsSimple.readLoop(msdata, reward);
		}
	}
}
