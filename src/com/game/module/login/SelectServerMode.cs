using System.Collections.Generic;
using com.game.module.test;
using com.game.start;

namespace com.game.module.login
{
	/// <summary>
	/// The servers of the server list file, by id in file order, and the ids of the servers the
	/// account has played on (null until fetched).
	/// </summary>
	public class SelectServerMode : BaseMode<SelectServerMode>
	{
		public List<int> serverIdList = new List<int>();
		public Dictionary<int, ServerInfo> serverList = new Dictionary<int, ServerInfo>();
		public List<int> loginServerList;

		public void SetServerListInfo(XMLNodeList list)
		{
			serverIdList.Clear();
			serverList.Clear();
			if (list != null)
			{
				foreach (XMLNode node in list)
				{
					ServerInfo info = new ServerInfo(node);
					if (!serverList.ContainsKey(info.Id))
					{
						serverIdList.Add(info.Id);
					}
					serverList[info.Id] = info;
				}
			}
			DataUpdate(Singleton<LoginMode>.Instance.UPDATE_SERVER);
		}

		public void SetLoginServers(List<int> list)
		{
			loginServerList = list;
		}

		public ServerInfo GetServerInfoByServerId(int id)
		{
			ServerInfo info;
			serverList.TryGetValue(id, out info);
			return info;
		}

		public ServerInfo GetServerInfoByShowId(int showId)
		{
			foreach (ServerInfo info in serverList.Values)
			{
				if (info.ShowId == showId)
				{
					return info;
				}
			}
			return null;
		}

		/// <summary>
		/// The recommended server, else the last of the list; null for an empty list.
		/// </summary>
		public ServerInfo GetDefaultServer()
		{
			ServerInfo info = GetRecomServer();
			if (info == null && serverIdList.Count > 0)
			{
				info = serverList[serverIdList[serverIdList.Count - 1]];
			}
			return info;
		}

		public ServerInfo GetNewServer()
		{
			return GetByState(ServerInfo.SERVER_STATE_NEW);
		}

		public ServerInfo GetRecomServer()
		{
			return GetByState(ServerInfo.SERVER_STATE_REC);
		}

		private ServerInfo GetByState(int state)
		{
			foreach (int id in serverIdList)
			{
				if (serverList[id].State == state)
				{
					return serverList[id];
				}
			}
			return null;
		}
	}
}
