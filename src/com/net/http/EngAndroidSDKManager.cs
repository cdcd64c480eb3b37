using com.game;
using com.game.Public.Message;
using LitJson;

namespace com.net.http
{
	/// <summary>
	/// The English Android build's account calls: tips shown to the player and the password change,
	/// which the platform SDK carries out.
	/// </summary>
	public class EngAndroidSDKManager
	{
		private static EngAndroidSDKManager instance;

		public static EngAndroidSDKManager GetInstance()
		{
			if (instance == null)
			{
				instance = new EngAndroidSDKManager();
			}
			return instance;
		}

		public void ShowTip(string tip)
		{
			MessageManager.Show(tip);
		}

		public void CallChgPswApi(string oldPsw, string newPsw)
		{
			JsonData param = new JsonData();
			param["oldPsw"] = oldPsw;
			param["newPsw"] = newPsw;
			Main.MySDKManager.extFunc("ChgPsw", JsonMapper.ToJson(param));
		}
	}
}
