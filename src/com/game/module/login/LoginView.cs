using com.game.module.test;
using com.game.Public.Message;
using UnityEngine;

namespace com.game.module.login
{
	/// <summary>
	/// The login screen: the account name, the chosen server (a click opens the server list) and
	/// the login button. The server is kept here; SelectServerView changes it.
	/// </summary>
	public class LoginView : BaseView<LoginView>
	{
		private UIInput inputAccount;
		private UILabel labServerName;
		private UILabel labServerState;
		private UILabel labTips;

		public override string url
		{
			get { return "UI/Login/LoginView.assetbundle"; }
		}

		public override bool isDestroy
		{
			get { return true; }
		}

		/// <summary>
		/// The chosen server; null until the server list has come.
		/// </summary>
		public ServerInfo Info { get; set; }

		/// <summary>
		/// The server of the last login on this device.
		/// </summary>
		public int ServerId
		{
			get { return PlayerPrefs.GetInt("LoginServerId", 0); }
		}

		protected override void Init()
		{
			inputAccount = FindInChild<UIInput>("account");
			labServerName = FindInChild<UILabel>("server/name");
			labServerState = FindInChild<UILabel>("server/state");
			labTips = FindInChild<UILabel>("tips");
			FindInChild<Button>("server").onClick = OnServerClick;
			FindInChild<Button>("btn_login").onClick = OnLoginClick;
			inputAccount.value = PlayerPrefs.GetString("LoginAccount", string.Empty);
		}

		public override void RegisterUpdateHandler()
		{
			Singleton<SelectServerMode>.Instance.dataUpdated += ServerDataUpdated;
		}

		public override void CancelUpdateHandler()
		{
			Singleton<SelectServerMode>.Instance.dataUpdated -= ServerDataUpdated;
		}

		protected override void HandleAfterOpenView()
		{
			SetCurrentServerInfo();
		}

		/// <summary>
		/// A new server list keeps the chosen server, else takes the last one logged in, else the
		/// default one.
		/// </summary>
		private void ServerDataUpdated(object sender, int code)
		{
			if (code != Singleton<LoginMode>.Instance.UPDATE_SERVER)
			{
				return;
			}
			SelectServerMode mode = Singleton<SelectServerMode>.Instance;
			Info = Info == null ? mode.GetServerInfoByServerId(ServerId) : mode.GetServerInfoByServerId(Info.Id);
			if (Info == null)
			{
				Info = mode.GetDefaultServer();
			}
			SetCurrentServerInfo();
		}

		public void SetCurrentServerInfo()
		{
			if (Info == null)
			{
				labServerName.text = string.Empty;
				labServerState.text = string.Empty;
				return;
			}
			labServerName.text = Info.Name;
			labServerState.text = Info.ServerStateStr(string.Empty, false);
			labTips.text = string.Empty;
		}

		public void SetServerTips(string tips)
		{
			if (labTips != null)
			{
				labTips.text = tips;
			}
		}

		private void OnServerClick(GameObject go)
		{
			Singleton<SelectServerView>.Instance.OpenView();
		}

		private void OnLoginClick(GameObject go)
		{
			string account = inputAccount.value.Trim();
			if (account == string.Empty)
			{
				MessageManager.Show(LanguageManager.GetWord("LoginView_100"));
				return;
			}
			if (Info == null)
			{
				MessageManager.Show(LanguageManager.GetWord("ServerListInfo_200"));
				return;
			}
			Singleton<LoginControl>.Instance.Login(account, Info);
		}
	}
}
