/*
 * Decodes a message made up only of a list of PKeyValue entries. PKeyValue.readLoop reads them
 * into costInfo.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto
{
	public class RewardFindOneKeyInfoMsg_116_3 : BaseProto
	{
		public List<PCustomDataType.PKeyValue> costInfo;

		public RewardFindOneKeyInfoMsg_116_3()
		{
			costInfo = new List<PCustomDataType.PKeyValue>();
		}

		public static int getCode()
		{
			// 29699 is 116 × 256 + 3.
			return 29699;
		}

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PKeyValue.readLoop(msdata, costInfo);
		}
	}
}
