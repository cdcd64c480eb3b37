/*
 * Holds the last power star info from the server, which PowerStarControl updates in part, along
 * with the update codes it sends. It can also count entries in PowerMode's bag.
 */
using com.game.module.test;
using System.Collections.Generic;
using Assets.Scripts.com.game.module.Power;

namespace com.game.module.PowerStar
{
	/// <summary>
	/// 力量星界数据模型类
	/// </summary>
	public class PowerStarMode : BaseMode<PowerStarMode>
	{
		public const int UPDATE_INFO    = 1;
		public const int UPDATE_HIT     = 2;
		public const int UPDATE_REFRESH = 3;
		public const int UPDATE_BUY     = 4;

		public Proto.PowerStarInfoMsg_57_1 info;
		/// <summary>
		/// 遍历所有的道具数量
		/// </summary>
		/// <returns>道具数量</returns>
		public uint GetBagAllItemCount()
		{
			uint all = 0;
			List<PCustomDataType.PPower> bagList = Singleton<PowerMode>.Instance.bagList;
			if (bagList != null)
			{
				// Counts the list entries, one for each entry no matter what its count field says.
				// A null list gives 0.
				for (int i = 0; i < bagList.Count; i++)
				{
					PCustomDataType.PPower PProp = bagList[i];
					all++;
				}
			}
			return all;
		}
	}
}
