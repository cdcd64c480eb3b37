namespace com.game.Public.core
{
	/// <summary>
	/// CD句柄回调
	/// </summary>
	public delegate void CDHandler(CDAction cdAction);

}
