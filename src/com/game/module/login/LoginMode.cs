using System.Collections.Generic;
using com.game.module.test;
using com.game.start;
using PCustomDataType;

namespace com.game.module.login
{
	/// <summary>
	/// The login state: the account, the chosen server, the account's roles there, and what the
	/// server tells at entry (login count, payment, the auth key and forced update version).
	/// </summary>
	public class LoginMode : BaseMode<LoginMode>
	{
		public int UPDATE_SERVER = 1;
		public int UPDATE_ROLE_LIST = 2;

		public string accountName = string.Empty;
		public uint serverId;
		public string serverName = string.Empty;
		public List<PLoginRole> roleList = new List<PLoginRole>();

		public int LogInNum;
		public bool PaymentOpened;
		public string PayExtentInfo = string.Empty;
		public string commonAuthKey = string.Empty;
		public ushort ServerUpdateVersion;

		/// <summary>
		/// Where the ids of the servers the account has played on are fetched; empty with no
		/// web domain set.
		/// </summary>
		public string LoginedServerListUrl
		{
			get
			{
				if (ClientUpdate.domain == string.Empty)
				{
					return string.Empty;
				}
				return ServerListInfo.ServerHost + "server_list/logined_server_list?account=" + accountName;
			}
		}

		public void SetRoleList(List<PLoginRole> list)
		{
			roleList = list;
			DataUpdate(UPDATE_ROLE_LIST);
		}
	}
}
