using Assets.Scripts.com.game.module.Hotfix;

namespace com.game.module.test
{
	/// <summary>
	/// Sends the requests of the modules written in Lua, in the form their Lua description gives.
	/// </summary>
	public class BaseLuaControl : BaseControl<BaseLuaControl>
	{
		public void SendMessage(string cmd, object obj)
		{
			AppNet.gameNet.send(DataUtil.WriteSendMsg(cmd, obj));
		}
	}
}
