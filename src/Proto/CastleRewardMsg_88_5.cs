using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
	/// <summary>
	/// The red tower reward to take.
	/// </summary>
	public class CastleRewardMsg_88_5 : BaseProto
	{
		public List<PGoodsSimple> reward = new List<PGoodsSimple>();

		public static int getCode()
		{
			return 22533;
		}

		public void read(MemoryStream msdata)
		{
			PGoodsSimple.readLoop(msdata, reward);
		}
	}
}
