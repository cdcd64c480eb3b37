/*
 * Decodes the team task reward as a run of PGoodsSimple entries, with no fixed fields ahead of
 * them.
 */
using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
	/// <summary>
	/// The team task reward.
	/// </summary>
	public class TeamDungeonTaskRewardMsg_49_28 : BaseProto
	{
		public List<PGoodsSimple> list = new List<PGoodsSimple>();

		public static int getCode()
		{
			// 12572 is 49*256+28.
			return 12572;
		}

		public void read(MemoryStream msdata)
		{
			PGoodsSimple.readLoop(msdata, list);
		}
	}
}
