/*
 * Handles the game-server list. ServerInfo holds one server read from an XML node and turns its
 * numeric State into a coloured label and an icon name. ServerListInfo downloads and parses the
 * list, keeps the results in static fields (regCodeUrl, TabNames, TabInfoList) and passes the
 * server nodes to SelectServerMode. A fetch starts at GetServerInfo or GetServerStateInfo and runs
 * as a coroutine on this MonoBehaviour. On failure it goes to ReGetServerInfo, which tries a
 * backup URL once or shows a failure message.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using com.game;
using com.game.consts;
using com.game.module;
using com.game.module.test;
using com.game.Public.Message;
using com.game.start;
using UnityEngine;

namespace com.game.module.login
{
    public class ServerInfo
    {
        public int Id { get; set; }
        public int ShowId { get; set; }
        public string Name { get; set; }
        public string IP { get; set; }
        public int Port { get; set; }
        public int State { get; set; }
        public string StateDesc { get; set; }

        public ServerInfo()
        {
        }

        /// <summary>
        /// Reads every field from the node's attributes. The numeric ones go through int.Parse, so
        /// a non-numeric value throws FormatException and no object is built.
        /// </summary>
        public ServerInfo(XMLNode server)
        {
            Id = int.Parse(server["@id"].ToString());
            ShowId = int.Parse(server["@show_id"].ToString());
            Name = server["@name"].ToString();
            IP = server["@ip"].ToString();
            Port = int.Parse(server["@port"].ToString());
            State = int.Parse(server["@state"].ToString());
            StateDesc = server["@state_desc"].ToString();
            OpenTime = server["@open_time"].ToString();
        }

        #region hotfix

        public string OpenTime
        {
            get;
            set;
        }

        public static int SERVER_STATE_NEW = 1;
        public static int SERVER_STATE_REC = 2;
        public static int SERVER_STATE_BUSY = 3;
        public static int SERVER_STATE_CLOSE = 4;
        public static int SERVER_STATE_NORMAL = 5;
        public static int SERVER_STATE_PREPARE_OPEN = 6;

        /// <summary>
        /// Puts the localized word for State into the {0} slot of a colour pattern, so a caller's
        /// color must contain {0}. An empty color uses GetStateColor instead. For example, State 3
        /// with no color gives the ServerInfo_300 word wrapped in [ee0001]...[-]. An unknown State
        /// yields an empty word inside the pattern.
        /// </summary>
        public string ServerStateStr(string color = "", bool needHigh = false)
        {
            string state = string.Empty;
            if (State == SERVER_STATE_NEW)
            {
                state = LanguageManager.GetWord("ServerInfo_100");               
            }
            else if (State == SERVER_STATE_REC)
            {
                state = LanguageManager.GetWord("ServerInfo_200"); ;
            }
            else if (State == SERVER_STATE_BUSY)
            {
                state = LanguageManager.GetWord("ServerInfo_300");
            }
            else if (State == SERVER_STATE_CLOSE)
            {
                state = LanguageManager.GetWord("ServerInfo_400");
            }
            else if (State == SERVER_STATE_NORMAL)
            {
                state = LanguageManager.GetWord("ServerInfo_500");
            }
            else if (State == SERVER_STATE_PREPARE_OPEN)
            {
                state = LanguageManager.GetWord("ServerInfo_600");
            }

            if (color == string.Empty)
            {
                color = GetStateColor(needHigh);
            }

            return string.Format(color, state);
        }

        public string GetStateColor(bool needHigh = false)
        {
            // Patterns use NGUI colour markup, where [rrggbb] starts a colour and [-] ends it.
            // This default covers any State not matched below, and CLOSE and PREPARE_OPEN share
            // one pattern.
            string color = "[f96900]{0}[-]";
            if (State == SERVER_STATE_NEW)
            {
                color = "[1aba00]{0}[-]";
            }
            else if (State == SERVER_STATE_REC || State == SERVER_STATE_NORMAL)
            {
                color = "[4958c5]{0}[-]";
            }
            else if (State == SERVER_STATE_BUSY)
            {
                color = "[ee0001]{0}[-]";
            }
            else if (State == SERVER_STATE_CLOSE)
            {
                color = "[7c7c7c]{0}[-]";
            }
            else if (State == SERVER_STATE_PREPARE_OPEN)
            {
                color = "[7c7c7c]{0}[-]";
            }
            return color;
        }

        /// <summary>
        /// BUSY and CLOSE share one icon. PREPARE_OPEN and any unknown State fall through to the
        /// same icon as REC and NORMAL.
        /// </summary>
        public string GetIconName()
        {
            if (State == SERVER_STATE_NEW)
            {
                return "frame_icon_page_3";
            }
            if (State == SERVER_STATE_REC || State == SERVER_STATE_NORMAL)
            {
                return "icon_page_2";
            }
            if (State == SERVER_STATE_BUSY)
            {
                return "frame_icon_page_4";
            }
            if (State == SERVER_STATE_CLOSE)
            {
                return "frame_icon_page_4";
            }
            return "icon_page_2";
        }

        #endregion
    }
   


    public class ServerListInfo : MonoBehaviour
    {
        public static string regCodeUrl = string.Empty;
        public static bool IsTest = false;
        public static List<string> TabNames = new List<string>();
        public static Dictionary<int, TabInfoItem> TabInfoList = new Dictionary<int, TabInfoItem>();

        /// <summary>
        /// Holds the time of the latest fetch call and is 0 before the first one, so the first call
        /// always lets a request through.
        /// </summary>
        private float setTime;
		private float timeGap = 10f;
        private System.Random random = new System.Random();

        public static string ServerHost
        {
            get
            {
                return ClientUpdate.domain + "/";
            }
        }

        public static string ServerListFile
        {
            get
            {
                // The versioned, SDK-specific list is used only when an SDK type is set and the
                // build is not in debug. With VersionStr V and SDKType S the path is
                // server_list/V/server_list_S.xml; otherwise the test list is used.
                if (Main.MySDKManager.SDKType.Length > 0 && !AppStart.IsDebug())
                {
                    return "server_list/" + Main.VersionStr + "/server_list_" + Main.MySDKManager.SDKType + ".xml";
                }
                else
                {
                    return "server_list/server_list_test.xml";
                }
            }
        }

        public static string ServerListUrl
        {
            get
            {
                if (GameConst.IsCeShi())
                    return "http://cdn-test.example/server_list/server_list_wan_online.xml";
                Debug.Log("选服地址->" +  ServerHost + ServerListFile);
                return ServerHost + ServerListFile;


            }
        }

        public static string SeverListUrl2
        {
            get
            {
                // A backup address exists only under this build check. The folder is ios/ on
                // iPhone and android/ on every other platform, and null tells ReGetServerInfo
                // there is no backup.
                if (GameConst.IsBrateZoTw())
                {
                    string platformDir = Application.platform == RuntimePlatform.IPhonePlayer ? "ios/" : "android/";
                    return "http://patch.example/" + platformDir + ServerListFile;
                }
                else
                {
                    return null;
                }
            }
        }

		public void GetServerStateInfo()
		{
			// A request starts on the first call or when more than timeGap seconds have passed.
			// The stamp is updated on every call, even a skipped one, so the gap counts from the
			// latest call. For example, calls at 5 and 12 are 7 seconds apart, so the second is
			// skipped and setTime becomes 12.
			if(setTime==0 || RealTime.time-setTime>timeGap)
			{
				StartCoroutine(RequestServerInfo(ServerListInfo.ServerListUrl,new RequestServerInfoCallback(ReGetServerInfo)));
			}
			setTime = RealTime.time;
		}

        /// <summary>
        /// On failure this retries once with the backup URL and no callback. A backup failure
        /// therefore reaches showFailMessage inside RequestServerInfo instead of coming back here.
        /// </summary>
        private void ReGetServerInfo(bool result)
        {
            if (!result)
            {
                string backupUrl = SeverListUrl2;
                if (backupUrl != null)
                {
                    StartCoroutine(RequestServerInfo(backupUrl, null));
                }
                else
                {
                    showFailMessage();
                }
            }
        }


        private static void showFailMessage()
        {
            if (Singleton<LoginView>.Instance.Info == null)
            {
                MessageManager.Show(LanguageManager.GetWord("ServerListInfo_100"), MessageManager.ShowType.NORMAL, 0, null, null);
                Singleton<LoginView>.Instance.SetServerTips(LanguageManager.GetWord("ServerListInfo_200"));
            }
        }

		//强制重新拉取服务器状态是因为客户端有时切换拉框后服务器状态没有变化需要重启。
		public void GetServerInfo(bool force=false)
		{
            // Uses the same throttle as GetServerStateInfo, but force skips the time check; the
            // stamp is still refreshed.
            if (force || setTime == 0 || RealTime.time - setTime > timeGap)
            {
                StartCoroutine(RequestServerInfo(ServerListInfo.ServerListUrl, new RequestServerInfoCallback(ReGetServerInfo)));
            }
            setTime = RealTime.time;
		}

        #region hotfix

        public delegate void RequestServerInfoCallback(bool value);

        /// <summary>
        /// An index past the end gives a localized fallback name instead of throwing.
        /// </summary>
        public static string GetTabName(int index)
        {
            if (TabNames.Count > index)
            {
                return TabNames[index];
            }
            else
            {
                return LanguageManager.GetWord("ServerListInfo_300");
            }
        }

        public static IEnumerator RequestServerInfo(string url, RequestServerInfoCallback callback = null)
        {
            Debug.LogWarning("RequestServerInfo:" + url);
            // A random query value gives each request a distinct URL, so a cached copy is less
            // likely to be returned.
            WWW www = new WWW(url+"?"+UnityEngine.Random.Range(1,int.MaxValue));
            yield return www;

            if (www.error == null)
            {
                string server_xml = www.text;
                // A reply without an XML declaration is not parsed but still ends in
                // callback(true). In that case the previously parsed data stays in place.
                if (server_xml.StartsWith("<?xml"))
                {
                    XMLNode xml = XMLParser.Parse(server_xml);
                    XMLNodeList server_list = xml.GetNodeList("serverList>0>product>0>server");

                    // In test mode, dev servers are appended after the product servers in the same
                    // list.
                    if (IsTest)
                    {
                        XMLNodeList node_list_dev = xml.GetNodeList("serverList>0>dev>0>server");
                        server_list.AddRange(node_list_dev);
                    }
                    regCodeUrl = xml.GetValue("serverList>0>config>0>reg_code_url>0>_text");

                    XMLNodeList tab = xml.GetNodeList("serverList>0>config>0>tab");
                    // Both tab collections are cleared together and refilled in one loop, so
                    // TabInfoList key i always matches the same tab's position in TabNames.
                    TabNames.Clear();
                    TabInfoList.Clear();
                    if (tab != null)
                    {
                        for (int i = 0; i < tab.Count; i++)
                        {
                            XMLNode te = tab[i] as XMLNode;
                            TabNames.Add(te["@name"].ToString());
                            TabInfoItem tabinfo = new TabInfoItem(te);
                            TabInfoList.Add(i, tabinfo);
                        }
                    }
                    Singleton<SelectServerMode>.Instance.SetServerListInfo(server_list);
                   
                }
            }
            else
            {
                if (callback != null)
                {
                    callback(false);
                }
                else
                {
                    showFailMessage();
                }
                yield break;
            }
            www.Dispose();

            if (callback != null)
            {
                callback(true);
            }
        }

        #endregion
    }
}
