using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Assets.Scripts.com.game.module.Hotfix;
using Assets.Scripts.com.game.module.ZiFu;
using com.elrinia.bases.display.controler;
using Com.Game.Module.GuardShengZong;
using Com.Game.Module.Role;
using com.game.manager;
using com.game.module.login;
using com.game.module.test;
using com.game.Public.Hud;
using com.game.Public.Message;
using com.game.sdk;
using com.net;
using com.net.interfaces;
using UnityEngine;
using XLua;

namespace com.game
{
	/// <summary>
	/// The root MonoBehaviour of the start scene: brings up Lua, words, config data and the socket,
	/// registers every control's handlers, opens the login screen, and polls the socket each frame,
	/// with the per-frame work of the classes that are no MonoBehaviour: the queued hit numbers, the
	/// touch of transfer points, the guard map's timer and, in a zifu fight, its result check.
	/// </summary>
	public class Main : MonoBehaviour
	{
		public static MySDKManager MySDKManager;
		public static string VersionStr = "1.0.0";
		public static float FPS;
		public static bool CheckProgressNextFrame;

		private Dictionary<uint, NetMsgCallback> cmdHandlers = new Dictionary<uint, NetMsgCallback>();
		private bool isConnected;
		private float fpsTime;
		private int fpsFrames;

		public bool connected
		{
			get { return isConnected; }
		}

		public bool TecentLogined { get; set; }

		private void Awake()
		{
			AppNet.main = this;
			DontDestroyOnLoad(gameObject);
			MySDKManager = new MySDKManager();
			GameConfig.initMoneyMode();

			MyXLua.StartXLua();
			DataUtil.InitProtoDescride();
			LanguageManager.Load();
			BaseDataMgr.instance.Load();
			ActionMgr.initActData(File.ReadAllBytes(Application.streamingAssetsPath + "/Data/action.bytes"));

			gameObject.AddComponent<com.game.Public.InitManager.InitManager>();
			MapParser.Instance.SetAppMap(AppMap.Instance);

			AppNet.gameNet = NetFactory.newSocket();
			AppNet.gameNet.msgListenner(OnNetMsg);
			AppNet.gameNet.statusListener(OnNetStatus);
			CreateControls();
		}

		private void Start()
		{
			Singleton<LoginView>.Instance.OpenView();
			gameObject.AddComponent<ServerListInfo>().GetServerInfo(true);
		}

		private void Update()
		{
			AppNet.gameNet.Update();
			ViewManager.Update();
			HeadInfoItemManager.Instance.Update();
			ClickEventHandler.Update();
			Singleton<GuardMode>.Instance.Update();
			if (MapParser.Instance.IsZiFuFight)
			{
				ZiFuFightHelpClass.Instance.Update();
			}
			MyXLua.Tick();

			fpsFrames++;
			fpsTime += Time.unscaledDeltaTime;
			if (fpsTime >= 1f)
			{
				FPS = fpsFrames / fpsTime;
				fpsFrames = 0;
				fpsTime = 0f;
			}
		}

		/// <summary>
		/// Each control registers its handlers from its constructor, so every one is created here.
		/// </summary>
		private void CreateControls()
		{
			foreach (Type type in typeof(Main).Assembly.GetTypes())
			{
				if (type.IsAbstract || type.IsGenericTypeDefinition || type.BaseType == null || !type.BaseType.IsGenericType
					|| type.BaseType.GetGenericTypeDefinition() != typeof(BaseControl<>))
				{
					continue;
				}
				typeof(Singleton<>).MakeGenericType(type).GetProperty("Instance", BindingFlags.Public | BindingFlags.Static).GetValue(null, null);
			}
		}

		/// <summary>
		/// Several controls may register the same cmd; each of them gets the frame.
		/// </summary>
		public void addCMD(uint cmd, NetMsgCallback callback)
		{
			NetMsgCallback old;
			cmdHandlers.TryGetValue(cmd, out old);
			cmdHandlers[cmd] = old + callback;
		}

		private void OnNetMsg(INetData data)
		{
			uint cmd = data.GetCMD();
			string key = (cmd >> 8) + "_" + (cmd & 0xFF);
			if (DataUtil.receiveDesc.ContainsKey(key))
			{
				LuaTable msg = MyXLua.luaenv.NewTable();
				DataUtil.ReadReceiveMsg(key, msg, data.GetMemoryStream());
				MyXLua.HandleProptoMsg(key, msg);
			}
			NetMsgCallback callback;
			if (cmdHandlers.TryGetValue(cmd, out callback))
			{
				callback(data);
			}
		}

		private void OnNetStatus(string status)
		{
			bool wasConnected = isConnected;
			isConnected = AppNet.gameNet.connected();
			if (isConnected && !wasConnected)
			{
				foreach (IView view in ViewManager.openViewList.ToArray())
				{
					view.OnReConnect();
				}
			}
		}

		public void ShowSDKLoginView(bool show)
		{
			if (show)
			{
				MySDKManager.SDKLogout();
			}
		}

		public void ReqDowloadAvatar(string roleId, string eTag)
		{
			string path = Singleton<RoleMode>.Instance.GetAvatarImageFilePath(roleId);
			AliyunHelper.Instance.AsyncGetObject(path, delegate(string tag)
			{
				PlayerPrefs.SetString(roleId + "AVATAR_ETAG", eTag);
				Singleton<RoleMode>.Instance.DataUpdateWithParam(Singleton<RoleMode>.Instance.UPDATE_AVATAR_IMAGE, roleId);
			});
		}

		public void CopyToClickboard(string text)
		{
			GUIUtility.systemCopyBuffer = text;
		}

		/// <summary>
		/// The packages installed on the phone; the player stand-in runs on no phone, so none.
		/// </summary>
		public List<string> GetInstalledPackages()
		{
			return new List<string>();
		}

		public void GoQQInvite(string url)
		{
			Application.OpenURL(url);
		}
	}
}
