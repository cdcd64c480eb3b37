namespace com.game.module.test
{
	/// <summary>
	/// 功能模式, sent by the server as config key 100 (GameConfig.FuncMode); 0 is the normal mode.
	/// </summary>
	public enum FUNCTION_MODE
	{
		/// <summary>
		/// Store review build: some functions are held back.
		/// </summary>
		TW_CHECK = 1,
	}
}
