namespace com.game.module.test
{
	/// <summary>
	/// 界面指引接口
	/// </summary>
	public delegate void OpenViewGuideDelegate();
}
