using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
	/// <summary>
	/// The end of a five refine copy: the copy's state, the energy spent and the goods won.
	/// </summary>
	public class DungeonTrialRewardMsg_8_42 : BaseProto
	{
		public PTrialInfo info = new PTrialInfo();
		public int cost;
		public List<PGoodsSimple> goods = new List<PGoodsSimple>();

		public static int getCode()
		{
			return 2090;
		}

		public void read(MemoryStream msdata)
		{
			info.read(msdata);
			cost = proto_util.readInt(msdata);
			PGoodsSimple.readLoop(msdata, goods);
		}
	}
}
