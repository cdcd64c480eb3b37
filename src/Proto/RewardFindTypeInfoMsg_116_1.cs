/*
 * Decodes a ushort code and a byte type, then a list of PRewardFind records read by that type's
 * readLoop.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto
{
	public class RewardFindTypeInfoMsg_116_1 : BaseProto
	{
		public ushort code;

		public byte type;

		public List<PCustomDataType.PRewardFind> list;

		public RewardFindTypeInfoMsg_116_1()
		{
			list = new List<PCustomDataType.PRewardFind>();
		}

		public static int getCode()
		{
			// 29697 is 116 × 256 + 1, matching the _116_1 suffix.
			return 29697;
		}

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			type = proto_util.readUByte(msdata);
			PCustomDataType.PRewardFind.readLoop(msdata, list);
		}
	}
}
