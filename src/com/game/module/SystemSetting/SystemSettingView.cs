/*
 * Builds and drives the system settings panel. Init looks up the sliders, toggles, buttons and the
 * password and push sub-panels once, seeds the volume sliders and quality toggle from the
 * SystemSettingMode singleton, and wires each control's change event to a handler that writes
 * straight back into that singleton. HandleAfterOpenView re-syncs the toggles from
 * SystemSettingMode and LoveMode each time the panel opens, and records the friend-limit flag.
 * HandleBeforeCloseView compares against that flag and, only on a change, sends the new limit,
 * saves locally and commits push settings. Push preferences travel as a string of '0'/'1'
 * characters, one per push toggle, exchanged with a server by HTTP POST and cached in PlayerPrefs.
 */
using com.game;
using com.game.consts;
using static com.game.Main;
using com.game.module.login;
using com.game.module.LoginAward;
using com.game.module.test;
using com.game.Public.Message;
using com.game.start;
using com.game.utils;
using com.game.vo;
using Com.Game.Module.Role;
using com.net.http;
using com.elrinia.bases.debug;
using System;
using System.Collections.Generic;
using Assets.Scripts.com.game.module.Love;
using Assets.Scripts.com.game.module.SystemSetting;
using com.game.module.Task;
using Com.Game.Module.Waiting;
using LitJson;
using UnityEngine;

namespace Com.Game.Module.SystemSetting
{
    public class SystemSettingView : BaseView<SystemSettingView>
    {


        #region Private Fields

        private UISlider sliMusic;

        private UISlider sliAudio;

        private UIToggle togMusic;

        private UIToggle togAudio;

        private UIToggle togPlayer;

        private UIToggle togChat;
        private UIToggle togVWorld;
        private UIToggle togVGuild;
        private UIToggle togVTeam;
        private UIToggle togVPrivate;

        private UIToggle togQuality0;

        private UIToggle togQuality1;

        private UIToggle togFriLimit;

        private UILabel labAccid;

        private UILabel labVersion;

        /// <summary>
        /// Friend-limit value captured when the panel opens; the close handler compares the toggle
        /// against it so SetFriLimit and the follow-up saves run only if the user changed it.
        /// </summary>
        private bool lastIsFriLimit = false;

        private Button btnChangeAccount;
        private Button btnChangeRole;
        private Button btnCDKey;
        private Button btnCustomer;
        private Button btnTwBind;

        private GameObject passwordObj;
        private UIInput inpOldPsw;
        private UIInput inpNewPsw;
        private UIInput inpNewPsw1;
        private Button btnConfirmChgPsw;
        private GameObject objSet;
        private GameObject objPush;
        /// <summary>
        /// One '0' or '1' per push toggle, indexed by the number in each toggle's name; empty means
        /// nothing has been fetched yet, which SetPushToggles treats as the trigger for a server
        /// request.
        /// </summary>
        private string pushSetting = string.Empty;
        /// <summary>
        /// Toggles found under the push node whose names contain "ckb", in child order;
        /// CheckCommitPush builds its string in this list order.
        /// </summary>
        private List<UIToggle> pushSets = new List<UIToggle>();
        private UISprite diban = null;

        #endregion


        #region Public Properties

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }

        public override bool IsShowMoney
        {
            get
            {
                return true;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return false;
            }
        }

        #endregion


        #region Protected Methods

        protected override void Init()
        {
            FindInChild<Button>("password/bg/btn_close").onClick = delegate(GameObject go)
            {
                passwordObj.SetActive(false);
            };
            labAccid = FindInChild<UILabel>("window/txt_userId");
            labVersion = FindInChild<UILabel>("window/txt_version");
            this.passwordObj = this.FindChild("password");
            this.passwordObj.SetActive(false);
            this.inpOldPsw = FindInChild<UIInput>("password/inp_oldpsw");
            this.inpNewPsw = FindInChild<UIInput>("password/inp_psw");
            this.inpNewPsw1 = FindInChild<UIInput>("password/inp_psw_confirm");
            this.sliMusic = FindInChild<UISlider>("window/chkMusic/musicValue");
            this.sliAudio = FindInChild<UISlider>("window/chkAudio/audioValue");
            // Stored volumes are whole numbers that the handlers below produce as slider value
            // times 100, so dividing by 100 maps them back to the slider's 0 to 1 range, e.g. 75
            // becomes 0.75.
            sliMusic.value = Singleton<SystemSettingMode>.Instance.SceneVolumn / 100.0f;
            sliAudio.value = Singleton<SystemSettingMode>.Instance.EffectVolumn / 100.0f;
            togMusic = FindInChild<UIToggle>("window/chkMusic");
            togAudio = FindInChild<UIToggle>("window/chkAudio");
            togPlayer = FindInChild<UIToggle>("window/chkPlayer");
            togChat = FindInChild<UIToggle>("window/ckbOpenChat");
            togVWorld = FindInChild<UIToggle>("window/ckbWorldVoice");
            togVGuild = FindInChild<UIToggle>("window/ckbGuildVoice");
            togVTeam = FindInChild<UIToggle>("window/ckbTeamVoice");
            togVPrivate = FindInChild<UIToggle>("window/ckbPrivateVoice");
            togQuality0 = FindInChild<UIToggle>("window/ckbQuality_0");
            togQuality1 = FindInChild<UIToggle>("window/ckbQuality_1");
            togFriLimit = FindInChild<UIToggle>("window/ckbFriLimit");
            btnChangeAccount = FindInChild<Button>("window/BtnChangeAccount");
            btnChangeRole = FindInChild<Button>("window/BtnChangeRole");
            btnTwBind = FindInChild<Button>("window/BtnTwBind");
            btnChangeAccount.onClick = ChangeAccountOnClick;
            btnChangeRole.onClick = ChangeRoleOnClick;
            btnCustomer = FindInChild<Button>("window/btn_customer");
            btnConfirmChgPsw = FindInChild<Button>("password/btn_change");
            btnCustomer.onClick = CustomerOnClick;
            btnConfirmChgPsw.onClick = ConfirmChgPswOnClick;
            btnTwBind.onClick = TwBindOnClick;
            FindInChild<Button>("window/btn_cdkey").onClick = CDKeyOnClick;
            diban = FindInChild<UISprite>("window/diban");

            // Handlers are attached only after the sliders were seeded above, so that seeding does
            // not write values back into SystemSettingMode.
            sliMusic.onChange.Add(new EventDelegate(MusicValueChanged));
            sliAudio.onChange.Add(new EventDelegate(AudioValueChanged));
            togMusic.onChange.Add(new EventDelegate(MusicOnClick));
            togAudio.onChange.Add(new EventDelegate(AudioOnClick));
            togPlayer.onChange.Add(new EventDelegate(PlayerOnClick));
            togChat.onChange.Add(new EventDelegate(OpenChatOnClick));

            togVWorld.onChange.Add(new EventDelegate(WorldVoiceOnClick));
            togVGuild.onChange.Add(new EventDelegate(GuildVoiceOnClick));
            togVTeam.onChange.Add(new EventDelegate(TeamVoiceOnClick));
            togVPrivate.onChange.Add(new EventDelegate(PrivateVoiceOnClick));

            // The quality toggle is chosen before its handlers are attached, so setup does not
            // write GameQuality back; any value other than the filter constant selects the second
            // toggle.
            if (Singleton<SystemSettingMode>.Instance.GameQuality == SystemSettingMode.GAME_QUALITY_FILTER)
            {
                togQuality0.value = true;
            }
            else
            {
                togQuality1.value = true;
            }
            togQuality0.onChange.Add(new EventDelegate(togQuality0Click));
            togQuality1.onChange.Add(new EventDelegate(togQuality1Click));

            InitLabel();

            // Visibility is decided after InitLabel set the default caption, and the channel check
            // below may then replace that caption.
            ShowChangeAccountBtn();
            if (GameConst.IsShowChangeUser())
            {
                btnChangeAccount.label.text = LanguageManager.GetWord("SystemSettingView_400");
            }

            // On this channel the bind button is enabled only while RoleMode reports the account
            // still needs binding; otherwise it shows another caption and is disabled. On every
            // other channel the customer-service and bind buttons are hidden.
            if (GameConst.IsBrateZoTw())
            {
                if (Singleton<RoleMode>.Instance.TwCheckNeedBind())
                {
                    btnTwBind.label.text = LanguageManager.GetWord("SystemSettingView_600");
                    btnTwBind.isEnabled = true;
                }
                else
                {
                    btnTwBind.label.text = LanguageManager.GetWord("SystemSettingView_700");
                    btnTwBind.isEnabled = false;
                }
                btnCustomer.SetActive(true);
                btnChangeAccount.SetActive(true);
                btnTwBind.SetActive(true);
            }
            else
            {
                btnCustomer.SetActive(false);
                btnTwBind.SetActive(false);
            }

            // An exception from reading locally stored settings is discarded, so initialisation
            // continues with whatever values the mode already holds.
            try
            {
                Singleton<SystemSettingMode>.Instance.ReadSystemSettingFromLocal();
            }
            catch (Exception)
            {
            }

            // The change-role button is hidden unconditionally.
            btnChangeRole.SetActive(false);

            objSet = FindChild("window");
            objPush = FindChild(("push"));
            // The push sub-panel starts hidden; CheckCommitPush returns early while it is
            // inactive.
            objPush.SetActive(false);

            pushSets = new List<UIToggle>();
            // Only direct children whose names contain "ckb" become push toggles; the digits after
            // "ckb" are later parsed as the toggle's 1-based position in pushSetting.
            for (int i = 0; i < objPush.transform.childCount; i++)
            {
                Transform tmp = objPush.transform.GetChild(i);
                if (tmp)
                {
                    if (tmp.gameObject.name.Contains("ckb"))
                    {
                        pushSets.Add(tmp.gameObject.GetComponent<UIToggle>());
                    }
                }

            }

            // Cleared so the next SetPushToggles call fetches from the server instead of reusing
            // an old string.
            pushSetting = string.Empty;
        }

        /// <summary>
        /// Decides by channel whether the change-account button is visible. Some channels ask a
        /// native Java SDK class whether it supports a user center and show the button only when it
        /// returns the string "true"; others show or hide it unconditionally. Branches are tested
        /// in order, so the first matching channel wins, and a debug build hides the button at the
        /// end regardless.
        /// </summary>
        private void ShowChangeAccountBtn()
        {
            if (GameConst.IsQuick())
            {
                btnChangeAccount.SetActive(true);
                Debug.Log("User center on.");
            }
            else if (GameConst.IsQuickAndroid())
            {
                AndroidJavaClass jc = new AndroidJavaClass("com.syribex.game.sdks.GameSDKQuick");
                string ret = jc.CallStatic<string>("IsSupportUsercenter");
                btnChangeAccount.SetActive(ret == "true");
            }
            else if (GameConst.IsSyvoTec() || GameConst.IsReYunYZH() || GameConst.IsCeShi())
            {
                // This branch alone guards the Java call; an exception is logged and leaves the
                // button's visibility unchanged.
                try
                {
                    AndroidJavaClass jc = new AndroidJavaClass("com.syribex.game.sdks.SyveFenGameSDK");
                    string ret = jc.CallStatic<string>("IsSupportUsercenter");
                    btnChangeAccount.SetActive(ret == "true");
                }
                catch (Exception e)
                {
                    Debug.LogError("set audioVolume exception:" + e);
                }
            }
            else if (GameConst.IsIxvoTec())
            {
                AndroidJavaClass jc = new AndroidJavaClass("com.syribex.game.sdks.IxvoTecGameSDK");
                string ret = jc.CallStatic<string>("IsSupportUsercenter");
                btnChangeAccount.SetActive(ret == "true");
            }
            else if (GameConst.IsShowChangeUser()
                     || GameConst.IsIxdaLix())
            {
                btnChangeAccount.SetActive(true);
            }
            else
            {
                btnChangeAccount.SetActive(false);
                Debug.Log("User center off.");
            }

            if (AppStart.IsDebug())
                btnChangeAccount.SetActive(false);

        }

        /// <summary>
        /// Sets localized captions for three toggles and the change-account button; Init calls it
        /// before the channel checks, which may replace the button text.
        /// </summary>
        private void InitLabel()
        {
            togMusic.FindInChild<UILabel>("label").text = LanguageManager.GetWord("SystemSettingView.Music");
            togAudio.FindInChild<UILabel>("label").text = LanguageManager.GetWord("SystemSettingView.Audio");
            togPlayer.FindInChild<UILabel>("label").text = LanguageManager.GetWord("SystemSettingView.OtherPlayer");
            btnChangeAccount.label.text = LanguageManager.GetWord("SystemSettingView.ChangeAccount");
        }

        /// <summary>
        /// Runs on every open: asks the mode for My_instance data, refreshes the account id and
        /// version labels, then mirrors current settings into the toggles.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            Singleton<SystemSettingMode>.Instance.RequestMy_instance();
            ShowText();
            togPlayer.value = !Singleton<SystemSettingMode>.Instance.HidePlayer;
            // A volume of 0 leaves the matching toggle off and any other value turns it on; the
            // hide flags are inverted the same way for the player and chat toggles.
            togAudio.value = !(Singleton<SystemSettingMode>.Instance.EffectVolumn == 0);
            togMusic.value = !(Singleton<SystemSettingMode>.Instance.SceneVolumn == 0);
            togChat.value = !Singleton<SystemSettingMode>.Instance.HideMainViewChat;
            togVWorld.value = Singleton<SystemSettingMode>.Instance.WorldVoice;
            togVGuild.value = Singleton<SystemSettingMode>.Instance.GuildVoice;
            togVTeam.value = Singleton<SystemSettingMode>.Instance.TeamVoice;
            togVPrivate.value = Singleton<SystemSettingMode>.Instance.PrivateVoice;
            togFriLimit.value = Singleton<Assets.Scripts.com.game.module.Love.LoveMode>.Instance.IsFriLimit;
            // Captured together with the toggle so HandleBeforeCloseView can detect a change.
            lastIsFriLimit = Singleton<Assets.Scripts.com.game.module.Love.LoveMode>.Instance.IsFriLimit;
            if (Singleton<SystemSettingMode>.Instance.GameQuality == SystemSettingMode.GAME_QUALITY_FILTER)
            {
                togQuality0.value = true;
            }
            else
            {
                togQuality1.value = true;
            }
        }

        /// <summary>
        /// Acts only while the panel is open and the friend-limit toggle differs from the value
        /// captured on open: it sends the new limit through LoveControl, saves settings locally,
        /// closes FenXianView and checks push settings. Closing without changing the friend limit
        /// runs none of these steps.
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            if (IsOpened && togFriLimit.value != lastIsFriLimit)
            {
                Singleton<LoveControl>.Instance.SetFriLimit(togFriLimit.value);
                Singleton<SystemSettingMode>.Instance.SaveSystemSettingToLocal();
                Singleton<FenXianView>.Instance.CloseView();
                CheckCommitPush();
            }

        }

        #endregion


        #region Private Methods

        /// <summary>
        /// Dispatches by channel: one opens the login view, another logs out of the SDK, and all
        /// others open the SDK user center. The following check then clears a login flag on
        /// AppNet.main for its channel, after whichever branch ran.
        /// </summary>
        private void ChangeAccountOnClick(GameObject go)
        {
            if (GameConst.IsBrateZoTw())
            {
                AppNet.main.ShowSDKLoginView(true);
            }
            else if (GameConst.IsShowChangeUser())
            {
                MySDKManager.SDKLogout();
            }
            else
            {
                MySDKManager.SDKUserCenter();
            }
            if (GameConst.IsYingYongBao())
				AppNet.main.TecentLogined = false;
        }

        /// <summary>
        /// Does nothing outside the channel on which the bind button is shown; RoleMode performs
        /// the binding with a localized string.
        /// </summary>
        private void TwBindOnClick(GameObject go)
        {
            if (GameConst.IsBrateZoTw())
            {
                Singleton<RoleMode>.Instance.TwBindUser(LanguageManager.GetWord("ActivityItem_1400"));
            }
        }

        private void ChangeRoleOnClick(GameObject go)
        {
        }

        /// <summary>
        /// Forwards to the SDK extension hook with the name "CustomerService" and an empty
        /// argument.
        /// </summary>
        private void CustomerOnClick(GameObject go)
        {
            MySDKManager.extFunc("CustomerService", String.Empty);

        }

        /// <summary>
        /// Checks locally before calling the SDK: the old password is present, both new fields are
        /// filled, and the two new entries match. The first failing check shows a tip and returns
        /// without calling CallChgPswApi.
        /// </summary>
        private void ConfirmChgPswOnClick(GameObject go)
        {
            if (String.IsNullOrEmpty(inpOldPsw.value))
            {
                EngAndroidSDKManager.GetInstance().ShowTip("old password is empty");
                return;
            }

            if (String.IsNullOrEmpty(inpNewPsw.value) || String.IsNullOrEmpty(inpNewPsw1.value))
            {
                EngAndroidSDKManager.GetInstance().ShowTip("new password is empty");
                return;
            }

            if (inpNewPsw.value != inpNewPsw1.value)
            {
                EngAndroidSDKManager.GetInstance().ShowTip("two new password is not same");
                return;
            }

            EngAndroidSDKManager.GetInstance().CallChgPswApi(inpOldPsw.value, inpNewPsw.value);
        }

        private void CDKeyOnClick(GameObject go)
        {
            Singleton<CdKeyView>.Instance.OpenView();
        }

        /// <summary>
        /// Slider moves store the volume only while the matching toggle is on; the slider value is
        /// scaled and truncated, e.g. 0.456 becomes 45. With the toggle off the stored volume is
        /// forced to 0.
        /// </summary>
        private void MusicValueChanged()
        {
            if (togMusic.value)
            {
                Singleton<SystemSettingMode>.Instance.SceneVolumn = (uint)(sliMusic.value * 100);
            }
            else
            {
                Singleton<SystemSettingMode>.Instance.SceneVolumn = 0;
            }
        }

        /// <summary>
        /// Same rule as MusicValueChanged, applied to the effect volume.
        /// </summary>
        private void AudioValueChanged()
        {
            if (togAudio.value)
            {
                Singleton<SystemSettingMode>.Instance.EffectVolumn = (uint)(sliAudio.value * 100);
            }
            else
            {
                Singleton<SystemSettingMode>.Instance.EffectVolumn = 0;
            }
        }

        /// <summary>
        /// Turning the toggle back on restores the volume from the slider, which keeps its position
        /// while muted; turning it off stores 0.
        /// </summary>
        private void MusicOnClick()
        {
            if (togMusic.value)
            {
                Singleton<SystemSettingMode>.Instance.SceneVolumn = (uint)(this.sliMusic.value * 100);
            }
            else
            {
                Singleton<SystemSettingMode>.Instance.SceneVolumn = 0;
            }
        }

        /// <summary>
        /// Same rule as MusicOnClick, applied to the effect volume.
        /// </summary>
        private void AudioOnClick()
        {
            if (togAudio.value)
            {
                Singleton<SystemSettingMode>.Instance.EffectVolumn = (uint)(this.sliAudio.value * 100);
            }
            else
            {
                Singleton<SystemSettingMode>.Instance.EffectVolumn = 0;
            }

        }

        /// <summary>
        /// Each voice toggle writes its value directly into the matching SystemSettingMode flag.
        /// </summary>
        private void WorldVoiceOnClick()
        {
            Singleton<SystemSettingMode>.Instance.WorldVoice = togVWorld.value;
        }

        private void GuildVoiceOnClick()
        {
            Singleton<SystemSettingMode>.Instance.GuildVoice = togVGuild.value;
        }

        private void TeamVoiceOnClick()
        {
            Singleton<SystemSettingMode>.Instance.TeamVoice = togVTeam.value;
        }

        private void PrivateVoiceOnClick()
        {
            Singleton<SystemSettingMode>.Instance.PrivateVoice = togVPrivate.value;
        }

        /// <summary>
        /// The event is ignored when this toggle turns off, so only a toggle becoming selected
        /// changes GameQuality.
        /// </summary>
        private void togQuality0Click()
        {
            if (togQuality0.value)
            {
                Singleton<SystemSettingMode>.Instance.GameQuality = SystemSettingMode.GAME_QUALITY_FILTER;
            }
        }

        private void togQuality1Click()
        {
            if (togQuality1.value)
            {
                Singleton<SystemSettingMode>.Instance.GameQuality = SystemSettingMode.GAME_QUALITY_GOOD;
            }
        }

        /// <summary>
        /// Toggle on means other players are shown, so the stored HidePlayer flag is the inverse.
        /// </summary>
        private void PlayerOnClick()
        {
            Singleton<SystemSettingMode>.Instance.HidePlayer = !togPlayer.value;
        }

        /// <summary>
        /// Toggle on means chat is shown, so HideMainViewChat stores the inverse.
        /// </summary>
        private void OpenChatOnClick()
        {
            Singleton<SystemSettingMode>.Instance.HideMainViewChat = !togChat.value;
        }

        /// <summary>
        /// Each label joins a caption and a value, each wrapped in its own inline color tag and
        /// closed by "[-]".
        /// </summary>
        private void ShowText()
        {
            labAccid.text = "[8b7560]" + LanguageManager.GetWord("SystemSettingView.AccountId") + "[-]" +
                            "[5e4641]" + MeVo.instance.Id.ToString() + "[-]";
            labVersion.text = "[8b7560]" + LanguageManager.GetWord("SystemSettingView_100") + "[-]" +
                            "[5e4641]" + ClientUpdate.localVersionStr + "[-]";
        }

        public void UpdateMyInstance()
        {
            uint my_instance = Singleton<SystemSettingMode>.Instance.My_instance;
            int count = Singleton<SystemSettingMode>.Instance.getListNum(my_instance);
        }

        /// <summary>
        /// Works in two phases. While pushSetting is empty it shows the waiting view and posts the
        /// device id to the get-push URL, passing 20f to HttpRequestPost. The callback closes the
        /// waiting view and falls back to the PlayerPrefs value "LastPushSetting" (default eight
        /// '1' characters). It takes the server's msg when code is 1, then calls this method again
        /// to apply the string.
        /// </summary>
        void SetPushToggles()
        {
            if (pushSetting == string.Empty)
            {
                Singleton<WaitingView>.Instance.OpenView();
                List<string> headNames = new List<string>();
                List<string> headMsgs = new List<string>();
                headNames.Add("imei");
                headMsgs.Add(GetPushDeviceId());
                CoroutineManager.StartCoroutine(LoginControl.HttpRequestPost(GameConst.GET_PUSH_SETTING_URL, headNames, headMsgs, (result) =>
                {
                    Singleton<WaitingView>.Instance.CloseView();
                    JsonData jsonData = JsonMapper.ToObject(result);
                    pushSetting = PlayerPrefs.GetString("LastPushSetting", "11111111");
                    if (jsonData.IsObject)
                    {
                        int code = (int)jsonData["code"];
                        if (code == 1)
                        {
                            pushSetting = jsonData["msg"].ToString();
                        }
                    }
                    SetPushToggles();
                }, 20f), true);
            }
            else
            {
                for (int i = 0; i < pushSets.Count; i++)
                {
                    UIToggle tmp = pushSets[i];
                    // Toggle "ckb3" reads pushSetting[2], and an index beyond the string leaves
                    // the toggle off; with "101", ckb1 is on, ckb2 off, ckb3 on and ckb4 off. A
                    // name whose suffix is not an integer makes int.Parse throw.
                    int index = int.Parse(tmp.gameObject.name.Replace("ckb", string.Empty));
                    tmp.value = pushSetting.Length >= index && pushSetting[index - 1] == '1';
                }
            }
        }

        /// <summary>
        /// Returns early when there is no device id or the push panel is hidden. Otherwise it
        /// builds a '0'/'1' string from pushSets in list order. Only when that differs from
        /// pushSetting does it store the string in PlayerPrefs and pushSetting, then post setting,
        /// device id and SDK channel to the set-push URL. The response is ignored.
        /// </summary>
        void CheckCommitPush()
        {
            if (GetPushDeviceId() == string.Empty || !objPush.activeSelf)
                return;

            string pushSet = string.Empty;
            for (int i = 0; i < pushSets.Count; i++)
            {
                UIToggle tmp = pushSets[i];
                pushSet += (tmp.value ? "1" : "0");
            }

            if (pushSet != pushSetting)
            {
                Debug.LogWarning("CheckCommitPush:" + pushSetting + "," + pushSet);
                List<string> headNames = new List<string>();
                List<string> headMsgs = new List<string>();
                headNames.Add("setting");
                headMsgs.Add(pushSet.ToString());
                headNames.Add("imei");
                headMsgs.Add(GetPushDeviceId());
                headNames.Add("channel");
                headMsgs.Add(MySDKManager.SDKType.ToString());
                PlayerPrefs.SetString("LastPushSetting", pushSet);
                pushSetting = pushSet;
                CoroutineManager.StartCoroutine(LoginControl.HttpRequestPost(GameConst.SET_PUSH_SETTING_URL, headNames, headMsgs, (result) =>
                {

                }, 20f), true);
            }
        }

        /// <summary>
        /// Returns empty in debug builds, which makes CheckCommitPush skip; otherwise returns the
        /// device's unique identifier.
        /// </summary>
        string GetPushDeviceId()
        {
            return  AppStart.IsDebug() ? string.Empty : UnityEngine.SystemInfo.deviceUniqueIdentifier;
        }
        
        static LoginControl.RequestCommonAuthCallback fzc;

        #endregion
    }
}
