/*
 * Shows ten push toggles backed by a string of '1' and '0' characters, one per toggle in order
 * ckb1 to ckb10. On open, the string is fetched from a server keyed by the device identifier,
 * falling back to the value last saved in PlayerPrefs. It is then cached in pushSetting and mapped
 * onto the toggles. On close, the toggles are turned back into a string and, if it changed, saved
 * locally and posted without waiting for a reply.
 */
using System;
using System.Collections.Generic;
using System.Text;
using static com.game.Main;
using com.game.module.login;
using com.game.module.test;
using com.game.Public.Message;
using com.game.consts;
using com.game.Public.Confirm;
using com.game.start;
using com.game.vo;
using UnityEngine;
using Com.Game.Module.Waiting;
using LitJson;
using Proto;

namespace Com.Game.Module.SystemSetting
{
    public class PushSettingView : BaseView<PushSettingView>
    {
        public override ViewLayer layerType { get { return ViewLayer.NoneLayer; } }
        public override bool IsShowMoney { get { return true; } }
        public override bool isDestroy { get { return false; } }

        private List<UIToggle> list;
        /// <summary>
        /// Empty until the first fetch returns. While empty, SetPushToggles fetches and
        /// CheckCommitPush does nothing.
        /// </summary>
        private string pushSetting;

        protected override void Init()
        {
            list = new List<UIToggle>();

            for (int n = 1; n <= 10; n++)
            {
                UIToggle item = this.FindInChild<UIToggle>("ckb" + n);
                list.Add(item);
            }
        }

        private string GetPushDeviceId()
        {
            // Debug builds get an empty identifier, which also makes CheckCommitPush skip.
            if (!AppStart.IsDebug())
            {
                return SystemInfo.deviceUniqueIdentifier;
            }
            else
            {
                return String.Empty;
            }
        }

        private void SetPushToggles()
        {
            // This also covers the callback path: if the view closed before the reply, the string
            // is cached but no toggles are set.
            if (!IsOpened)
                return;
            if (String.IsNullOrEmpty(pushSetting))
            {
                Singleton<WaitingView>.Instance.OpenView();
                List<String> headerkey = new List<string>();
                List<String> headervalue = new List<string>();
                headerkey.Add("imei");
                headervalue.Add(GetPushDeviceId());
                CoroutineManager.StartCoroutine(LoginControl.HttpRequestPost(GameConst.GET_PUSH_SETTING_URL, headerkey, headervalue, result =>
                {
                    Singleton<WaitingView>.Instance.CloseView();
                    JsonData jsonResult = LitJson.JsonMapper.ToObject(result);
                    // The fallback is the last committed string, or all ten on at first run; a
                    // reply with code 1 replaces it with its msg field.
                    pushSetting = PlayerPrefs.GetString("LastPushSetting", "1111111111");
                    if (jsonResult.IsObject)
                    {
                        int code = (int)jsonResult["code"];
                        if (code == 1)
                        {
                            pushSetting = jsonResult["msg"].ToString();
                        }
                    }
                    // With pushSetting now set, this call takes the else branch and applies it.
                    SetPushToggles();
                }, 20f), true);
            }
            else
            {
                for (int n = 0; n < list.Count; n++)
                {
                    var item = list[n];
                    // Character n drives toggle n, and a short string leaves the rest off, so
                    // "101" turns on ckb1 and ckb3 only.
                    item.value = (pushSetting.Length > n && pushSetting[n] == '1');
                }
            }
        }

        private void CheckCommitPush()
        {
            if(GetPushDeviceId() == String.Empty || String.IsNullOrEmpty(pushSetting))
                return;
            string setting = String.Empty;
            for (int n = 0; n < list.Count; n++)
            {
                var item = list[n];
                // With all toggles on except ckb3, this gives "1101111111".
                setting += (item.value ? "1" : "0");
            }
            if (setting != pushSetting)
            {
                Debug.LogWarning("CheckCommitPush:" + pushSetting + "," + setting);
                List<String> headerkey = new List<string>();
                List<String> headervalue = new List<string>();
                headerkey.Add("setting");
                headervalue.Add(setting.ToString());
                headerkey.Add("imei");
                headervalue.Add(GetPushDeviceId());
                headerkey.Add("channel");
                headervalue.Add(MySDKManager.SDKType.ToString());
                // The local copy and the cache are updated before the request, so a failed post
                // still leaves the new value as the PlayerPrefs fallback.
                PlayerPrefs.SetString("LastPushSetting", setting);
                pushSetting = setting;

                //服务器需要后台提交，不需要等待结果
                CoroutineManager.StartCoroutine(LoginControl.HttpRequestPost(GameConst.SET_PUSH_SETTING_URL, headerkey, headervalue, result =>
                {

                }, 20f), true);
            }
        }

        protected override void HandleAfterOpenView()
        {
            SetPushToggles();
        }

        protected override void HandleBeforeCloseView()
        {
            if (IsOpened)
            {
                CheckCommitPush();
            }
        }
    }
}
