namespace Com.Game.Module.PVPEntrance
{
	/// <summary>
	/// The tabs (bian qian) of the entrance menus.
	/// </summary>
	public class BianQian
	{
		/// <summary>
		/// Each tab's function id, as the function-open checks take it.
		/// </summary>
		public enum Param
		{
			MENU_FRIEND = 40,
		}
	}
}
