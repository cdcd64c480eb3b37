/*
 * Decodes a ushort code, a single-byte id, then a list of PGoodsSimple reward entries.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto
{
	public class RewardFindSingleFindMsg_116_2 : BaseProto
	{
		public ushort code;

		public byte id;

		public List<PCustomDataType.PGoodsSimple> reward;

		public RewardFindSingleFindMsg_116_2()
		{
			reward = new List<PCustomDataType.PGoodsSimple>();
		}

		public static int getCode()
		{
			// 29698 is 116 × 256 + 2.
			return 29698;
		}

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			id = proto_util.readUByte(msdata);
			// The list is read last, after both fixed fields.
			PCustomDataType.PGoodsSimple.readLoop(msdata, reward);
		}
	}
}
