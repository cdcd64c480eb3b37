/*
 * Reports whether any filled container in fabaoList holds a trump with the given ID.
 */
namespace Com.Game.Module.Trump
{
	using UnityEngine;

	public partial class LingBaoGroupItem
	{
		public bool CheckTrumpID(uint trumpID)
		{
			foreach(TrumpContainer ctn in fabaoList)
			{
				if(ctn.trumpVo != null && ctn.trumpVo.trumpId == trumpID)
				{
					return true;
				}
			}
			
			return false;
		}
	}
}
