namespace Com.Game.Module.Tips
{
	/// <summary>
	/// Where a tips popup goes.
	/// </summary>
	public enum PopupRule
	{
		/// <summary>
		/// Placed by the tips view itself, beside what was clicked.
		/// </summary>
		A_AutoRule,
		/// <summary>
		/// Placed by the caller.
		/// </summary>
		B_ManualRule,
		/// <summary>
		/// Over the clicked point.
		/// </summary>
		HOVER,
		/// <summary>
		/// Up and to the left of the clicked point.
		/// </summary>
		LEFTUP,
	}
}
