/*
 * Holds game settings as static state that server messages fill in and other code queries.
 * setKeyStringDic reads a list of entries with numeric keys and string values. It parses each
 * value into a typed flag, mode or text, and hands some of them to Main and LoginMode.
 * initMoneyMode instead picks the pay mode from the SDK type and build language. Three server
 * lists gate features: closed functions for isFuncOpen, per-type display-close lists for
 * IsDisplayClose, and per-function open times for IsOpenByTime; until their setters run, each
 * query treats a feature as open or shown.
 */
using System;
using System.Collections.Generic;
using com.game;
using com.game.consts;
using com.game.module.login;
using com.game.module.test;
using LitJson;
using UnityEngine;
using com.game.module.SystemData;
using XLua;

[Hotfix(HotfixFlag.Stateless)]
public class GameConfig
{
	public static bool IS_BANSHU = false;
	public static string AliYun_Bucket;
	public static string AliYun_endpoint;
	public static string AliYun_Key = string.Empty;
	public static string AliYun_Psw = string.Empty;
	public static string HeadIconSt;
	public static long CheatValue = 0L;

	public static int Money_Pay_MODE{ get; private set;}
	public static GOOGLE_PAY_MODE G_PAY_MODE{ get; private set;}

	public static FUNCTION_MODE FuncMode{ get; private set;}
	public static bool QQInviteFriend{ get; private set;}
	public static bool IsOpenQuickTimeCheck{ get; private set;}

	public static string CheckProgressStrings{ get; private set;}
	public static bool CheckProgress{ get; private set;}
	public static string SandboxPayMode{ get; private set;}
	public static bool NoUploadError{ get; private set;}

	public GameConfig()
	{
	}

	/// <summary>
	/// Entries are applied in list order, so a repeated key keeps its last value, and unknown keys
	/// are ignored. The Parse calls throw on non-numeric text, which ends the loop and leaves later
	/// entries unapplied.
	/// </summary>
	public static void setKeyStringDic(List<PCustomDataType.PKeyString> item)
	{
		foreach (PCustomDataType.PKeyString mKeyString in item)
		{
			switch (mKeyString.key)
			{
				case 100:
					FuncMode = (FUNCTION_MODE)int.Parse(mKeyString.val);
					break;
				case 102:
					IS_BANSHU = int.Parse(mKeyString.val) == 1;
					break;
				case 101:
					G_PAY_MODE = (GOOGLE_PAY_MODE)int.Parse(mKeyString.val);
					break;
				case 200:
					IsOpenQuickTimeCheck = int.Parse(mKeyString.val) == 0 ? false : true;
					break;
				case 300:
					// Any non-empty text turns the progress check on and is kept as its text; null
					// or empty turns it off.
					CheckProgress = !String.IsNullOrEmpty(mKeyString.val);
					CheckProgressStrings = mKeyString.val;
					Main.CheckProgressNextFrame = CheckProgress;
					break;
				case 400:
					// An empty value leaves the auth key already on LoginMode as it is rather than
					// clearing it.
					if (!String.IsNullOrEmpty(mKeyString.val))
					{
						Singleton<LoginMode>.Instance.commonAuthKey = mKeyString.val;
					}
					break;
				case 401:
					QQInviteFriend = int.Parse(mKeyString.val) == 0 ? false : true;
					break;
				case 402:
					SandboxPayMode = mKeyString.val;
					break;
				case 403:
					NoUploadError = int.Parse(mKeyString.val) == 0 ? false : true;
					break;
				case 404:
					AliYun_Key = mKeyString.val;
					break;
				case 405:
					AliYun_Psw = mKeyString.val;
					break;
				case 408:
					AliYun_Bucket = mKeyString.val;
					break;
				case 409:
					AliYun_endpoint = mKeyString.val;
					break;
				case 410: //服务器强制更新的版本号
					// UInt16.Parse throws for values outside 0 to 65535.
					Singleton<LoginMode>.Instance.ServerUpdateVersion = UInt16.Parse(mKeyString.val);
					break;
				case 411: //支付渠道
					Money_Pay_MODE = Int32.Parse(mKeyString.val);
					break;
				case 413:
					HeadIconSt = mKeyString.val;
					break;
				case 414:
				{
					CheatValue = long.Parse(mKeyString.val);
					// Only Android builds forward the value, wrapped as the JSON object
					// {"cheatValue": n} and passed to extFunc under the AntiCheat name.
					if (Application.platform == RuntimePlatform.Android)
					{
						JsonData param = new JsonData();
						param["cheatValue"] = CheatValue;
						Main.MySDKManager.extFunc("AntiCheat", JsonMapper.ToJson(param));
					}
				}
					break;
			}
		}
	}

	/// <summary>
	/// With no list set, every id counts as open. The id is cast to ushort, so 65537 is checked as
	/// 1.
	/// </summary>
	public static bool isFuncOpen(int func_id)
	{
		if (null != closeFuncList && closeFuncList.Contains((ushort) func_id))
			return false;

		return true;
	}

	/// <summary>
	/// Checks run top to bottom and the first match wins, so a build where both IsFantiVer() and
	/// IsEnglishVer() hold gets 1000, not 2100. Key 411 in setKeyStringDic writes the same
	/// property, so whichever runs later decides the mode.
	/// </summary>
	public static void initMoneyMode()
	{
		if (Main.MySDKManager.SDKType == SDKType.iOSSDK || Main.MySDKManager.SDKType == SDKType.iOS9SDK || Main.MySDKManager.SDKType == SDKType.AndroidGoole ||
		    Main.MySDKManager.SDKType == SDKType.AndroidFanti || GameConst.IsFantiVer())
		{
			Money_Pay_MODE = 1000;
		}
		else if (Main.MySDKManager.SDKType == SDKType.IosTYo)
		{
			Money_Pay_MODE = 1100;
		}
		else if (GameConst.IsEnglishVer())
		{
			Money_Pay_MODE = 2100;
		}
		else if (GameConst.IsXinmaZh())
		{
			Money_Pay_MODE = 6000;
		}
		else if (Main.MySDKManager.SDKType == SDKType.Android9You || Main.MySDKManager.SDKType == SDKType.Android4399 ||
		         Main.MySDKManager.SDKType == SDKType.AndroidFanTi || GameConst.IsYueyu())
		{
			Money_Pay_MODE = 7000;
		}
		else if (GameConst.IsThai())
		{
			Money_Pay_MODE = 8000;
		}
		else if (GameConst.IsXinmaEn())
		{
			Money_Pay_MODE = 9400;
		}
		else
		{
			Money_Pay_MODE = 0;
		}
	}

	/// <summary>
	/// Kept by reference as received; null until SetDisplayClose runs.
	/// </summary>
	static List<PCustomDataType.PDisplayClose> listDisplayClose;

	internal static void SetDisplayClose(List<PCustomDataType.PDisplayClose> list)
	{
		listDisplayClose = list;
	}

	public static bool IsDisplayClose(uint id, DisplayCloseType type)
	{
		if (listDisplayClose == null)
			return false;

		// Only entries whose type byte equals the enum value are searched, and an id is closed if
		// any matching entry lists it.
		foreach (var info in listDisplayClose)
		{
			if (info.type != (byte)type)
				continue;

			foreach (uint n in info.list)
			{
				if (n == id)
					return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Maps a function id to the timestamp at which it opens; 0 means it never opens.
	/// </summary>
	private static Dictionary<uint, uint> TimeOpenDic = new Dictionary<uint, uint>();

	/// <summary>
	/// Merges into the existing map instead of replacing it, so ids absent from a later list keep
	/// their earlier open time.
	/// </summary>
	public static void SetTimeOpenFuns(List<PCustomDataType.PKeyValue> list)
	{
		var count = list.Count;
		PCustomDataType.PKeyValue b = null;
		for (int i = 0; i < count; ++i)
		{
			b = list[i];
			if (TimeOpenDic.ContainsKey(b.key))
				TimeOpenDic.Remove(b.key);

			TimeOpenDic[b.key] = b.val;
		}
	}

	public static bool IsOpenByTime(uint funId)
	{
		if (TimeOpenDic.ContainsKey(funId))
		{
			var opentime = TimeOpenDic[funId];
			if(opentime == 0)
				return false;

			// The int and uint are both widened to long for the comparison; with opentime 1000, ts
			// 999 gives false and ts 1000 gives true.
			int ts = ServerTime.Instance.Timestamp;
			return ts >= opentime;
		}
		return true;
	}

	/// <summary>
	/// Null means no function is closed.
	/// </summary>
	private static List<ushort> closeFuncList = null;

	public static void SetCloseFunctions(List<ushort> list)
	{
		closeFuncList = list;
	}
}
