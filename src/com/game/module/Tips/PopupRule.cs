using System;

namespace Com.Game.Module.Tips
{
	/// <summary>
	/// Where a tips popup goes. The sides combine (BUTTOM | LEFT: below and to the left of the
	/// clicked point).
	/// </summary>
	[Flags]
	public enum PopupRule
	{
		/// <summary>
		/// Placed by the tips view itself, beside what was clicked.
		/// </summary>
		A_AutoRule = 0,
		/// <summary>
		/// Placed by the caller, and closed with its own close button.
		/// </summary>
		B_ManualRule = 1,
		/// <summary>
		/// Over the clicked point.
		/// </summary>
		HOVER = 2,
		/// <summary>
		/// Up and to the left of the clicked point.
		/// </summary>
		LEFTUP = 4,
		/// <summary>
		/// To the left of the clicked point.
		/// </summary>
		LEFT = 8,
		/// <summary>
		/// Below the clicked point.
		/// </summary>
		BUTTOM = 16,
	}
}
