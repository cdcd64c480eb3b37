/*
 * Holds a group slot's unlock level, its description and whether it is open.
 */
namespace Com.Game.Module.Trump
{
	using UnityEngine;

	public class LingBaoGroupConfigVO
	{
		public int openLv;
		public string desc;
		public bool isOpen;
		
		public LingBaoGroupConfigVO(int lv,string desc)
		{
			this.openLv = lv;
			this.desc = desc;
		}
	}
}
