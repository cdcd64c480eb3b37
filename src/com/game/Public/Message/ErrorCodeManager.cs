using com.game.data;
using com.game.manager;

namespace com.game.Public.Message
{
	/// <summary>
	/// Shows the words of a server error code, from the error code table (SysErrorCodeVo).
	/// </summary>
	public class ErrorCodeManager
	{
		public static void ShowError(uint code)
		{
			SysErrorCodeVo vo = BaseDataMgr.instance.GetDataById<SysErrorCodeVo>(code);
			MessageManager.ShowError(vo != null ? vo.desc : code.ToString());
		}

		public static void ShowError(int code)
		{
			ShowError((uint)code);
		}

		public static void ShowError(string msg)
		{
			MessageManager.ShowError(msg);
		}
	}
}
