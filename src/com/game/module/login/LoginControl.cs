using System;
using System.Collections;
using System.Collections.Generic;
using com.game.module.rolecreate;
using com.game.module.SystemData;
using com.game.module.test;
using com.game.Public.Message;
using com.game.vo;
using com.net;
using com.net.interfaces;
using Com.Game.Module.Waiting;
using PCustomDataType;
using Proto;
using UnityEngine;

namespace com.game.module.login
{
	/// <summary>
	/// The login exchange: connects to the chosen server, logs the account in, has a role created
	/// when the account has none there, enters the game with it, and keeps the heartbeat that
	/// measures the delay and syncs the server clock.
	/// </summary>
	public class LoginControl : BaseControl<LoginControl>
	{
		public delegate void RequestCommonAuthCallback(string result);

		private const float HEARTBEAT_TIME = 10f;

		/// <summary>
		/// Whether other players' figures may wander on their own (PlayerDisplay).
		/// </summary>
		public bool NeedRandomRun;

		private float heartbeatSendTime;
		private float lastDelayTime;
		private bool heartbeatStarted;

		protected override void NetListener()
		{
			AppNet.main.addCMD(257u, Fun_1_1);                                        // 登录
			AppNet.main.addCMD(258u, Fun_1_2);                                        // 创建角色
			AppNet.main.addCMD(259u, Fun_1_3);                                        // 进入游戏
			AppNet.main.addCMD(260u, Fun_1_4);                                        // 心跳
			AppNet.main.addCMD(261u, Fun_1_5);                                        // 服务器配置
			AppNet.main.addCMD(262u, Fun_1_6);                                        // 角色属性
		}

		/// <summary>
		/// Connects to the server and sends the login; a failed connect is told to the player.
		/// </summary>
		public void Login(string accountName, ServerInfo info)
		{
			LoginMode mode = Singleton<LoginMode>.Instance;
			mode.accountName = accountName;
			mode.serverId = (uint)info.Id;
			mode.serverName = info.Name;
			PlayerPrefs.SetString("LoginAccount", accountName);
			PlayerPrefs.SetInt("LoginServerId", info.Id);

			AppNet.gameNet.connect(info.IP, info.Port);
			if (!AppNet.gameNet.connected())
			{
				MessageManager.Show(LanguageManager.GetWord("LoginControl_100"));
				return;
			}
			Singleton<WaitingView>.Instance.OpenView();
			AppNet.gameNet.send(Module_1.write_1_1(accountName, (uint)info.Id));
		}

		public void CreateRole(string name, byte job, byte sex)
		{
			Singleton<WaitingView>.Instance.OpenView();
			AppNet.gameNet.send(Module_1.write_1_2(name, job, sex));
		}

		/// <summary>
		/// Takes the role as the player's own and asks to enter the game with it.
		/// </summary>
		public void EnterGame(PLoginRole role)
		{
			MeVo me = MeVo.instance;
			me.Id = role.id;
			me.Name = role.name;
			me.job = role.job;
			me.sex = role.sex;
			me.Level = role.level;
			me.accountName = Singleton<LoginMode>.Instance.accountName;
			me.serverId = Singleton<LoginMode>.Instance.serverId;
			Singleton<WaitingView>.Instance.OpenView();
			AppNet.gameNet.send(Module_1.write_1_3(role.id));
		}

		/// <summary>
		/// The delay of the last heartbeat answered, in seconds.
		/// </summary>
		public float getLastDelayTime()
		{
			return lastDelayTime;
		}

		private void SendHeartbeat()
		{
			heartbeatSendTime = Time.realtimeSinceStartup;
			AppNet.gameNet.send(Module_1.write_1_4());
		}

		private void Fun_1_1(INetData receiveData)
		{
			Singleton<WaitingView>.Instance.CloseView();
			LoginLoginMsg_1_1 msg = new LoginLoginMsg_1_1();
			msg.read(receiveData.GetMemoryStream());
			if (msg.code != 0)
			{
				ErrorCodeManager.ShowError(msg.code);
				return;
			}
			NetSocket.crypto = msg.crypto;
			Singleton<LoginMode>.Instance.SetRoleList(msg.roleList);
			if (msg.roleList.Count == 0)
			{
				Singleton<LoginView>.Instance.CloseView();
				Singleton<CartoonView>.Instance.OpenView();
			}
			else
			{
				EnterGame(msg.roleList[0]);
			}
		}

		private void Fun_1_2(INetData receiveData)
		{
			Singleton<WaitingView>.Instance.CloseView();
			LoginCreateRoleMsg_1_2 msg = new LoginCreateRoleMsg_1_2();
			msg.read(receiveData.GetMemoryStream());
			if (msg.code != 0)
			{
				ErrorCodeManager.ShowError(msg.code);
				return;
			}
			Singleton<LoginMode>.Instance.roleList.Add(msg.role);
			EnterGame(msg.role);
		}

		private void Fun_1_3(INetData receiveData)
		{
			Singleton<WaitingView>.Instance.CloseView();
			LoginEnterGameMsg_1_3 msg = new LoginEnterGameMsg_1_3();
			msg.read(receiveData.GetMemoryStream());
			if (msg.code != 0)
			{
				ErrorCodeManager.ShowError(msg.code);
				return;
			}
			LoginMode mode = Singleton<LoginMode>.Instance;
			mode.LogInNum = msg.loginNum;
			mode.PaymentOpened = msg.paymentOpened;
			mode.PayExtentInfo = msg.payExtentInfo;
			Singleton<LoginView>.Instance.CloseView();
			Singleton<RoleCreateView>.Instance.CloseView();
			if (!heartbeatStarted)
			{
				heartbeatStarted = true;
				SendHeartbeat();
				vp_Timer.In(HEARTBEAT_TIME, SendHeartbeat, 10000000, HEARTBEAT_TIME);
			}
		}

		private void Fun_1_4(INetData receiveData)
		{
			LoginHeartbeatMsg_1_4 msg = new LoginHeartbeatMsg_1_4();
			msg.read(receiveData.GetMemoryStream());
			lastDelayTime = Time.realtimeSinceStartup - heartbeatSendTime;
			ServerTime.Instance.Timestamp = (int)msg.timestamp;
		}

		private void Fun_1_5(INetData receiveData)
		{
			LoginServerConfigMsg_1_5 msg = new LoginServerConfigMsg_1_5();
			msg.read(receiveData.GetMemoryStream());
			GameConfig.setKeyStringDic(msg.keyList);
			GameConfig.SetDisplayClose(msg.displayCloseList);
			GameConfig.SetTimeOpenFuns(msg.timeOpenList);
			GameConfig.SetCloseFunctions(msg.closeFuncList);
		}

		private void Fun_1_6(INetData receiveData)
		{
			LoginRoleAttrMsg_1_6 msg = new LoginRoleAttrMsg_1_6();
			msg.read(receiveData.GetMemoryStream());
			MeVo.instance.setAttrByPBase(msg.attr, true);
		}

		/// <summary>
		/// Gets a web address with the account's auth key; the callback gets the answer, or an
		/// empty text when the request failed.
		/// </summary>
		public static IEnumerator RequestCommonAuth(string url, RequestCommonAuthCallback callback)
		{
			Dictionary<string, string> headers = new Dictionary<string, string>();
			headers["auth"] = Singleton<LoginMode>.Instance.commonAuthKey;
			WWW www = new WWW(url, null, headers);
			yield return www;
			callback(www.error == null ? www.text : string.Empty);
		}

		/// <summary>
		/// Posts the named fields to a web address; the callback gets the answer, or an empty text
		/// when the request failed or took longer than timeout seconds.
		/// </summary>
		public static IEnumerator HttpRequestPost(string url, List<string> names, List<string> values, RequestCommonAuthCallback callback, float timeout)
		{
			WWWForm form = new WWWForm();
			for (int i = 0; i < names.Count; i++)
			{
				form.AddField(names[i], values[i]);
			}
			WWW www = new WWW(url, form);
			float endTime = Time.realtimeSinceStartup + timeout;
			while (!www.isDone && Time.realtimeSinceStartup < endTime)
			{
				yield return null;
			}
			callback(www.isDone && www.error == null ? www.text : string.Empty);
		}
	}
}
