namespace com.game.Public.Rules
{ 
	/// <summary>
	/// 关闭回调
	/// </summary>
	public delegate void ClosedCallback();
}
