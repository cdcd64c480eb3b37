/*
 * Shows one player's personal zone: profile labels, avatar, the follow and own-zone buttons, and
 * tabs for the dynamics, hot and message pages. OpenView(roleId, ...) stores the owner id and
 * flags before opening the base view. Init binds widgets and attaches the child views to their
 * child objects. HandleAfterOpenView shows a waiting view and requests the zone info.
 * CommunityMode then raises code 1 with a ZoneInfoMsg_76_1, which fills the page and picks the own
 * or other-player layout; later codes update single fields. Closing shuts every child view, clears
 * CommunityMode data and may return to FriendView.
 */
using System;
using com.game.data;
using com.game.manager;
using com.game.module.Role;
using com.game.module.RoleReborn;
using com.game.module.test;
using com.game.module.main;
using com.game.vo;
using Com.Game.Module.Chat;
using Com.Game.Module.Friend;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using Com.Game.Module.Waiting;
using Proto;
using com.game.Public.Confirm;
using com.game.utils;
using UnityEngine;


namespace com.game.module.Community
{
    /// <summary>
    /// A single instance, reached through Singleton&lt;CommunityView&gt;, is reused for whichever
    /// player's zone is shown; roleId decides whose data is loaded and whether the owner controls
    /// appear.
    /// </summary>
    class CommunityView:BaseView<CommunityView>
    {
        private UILabel labName;
        private UILabel labLvl;
        private UILabel labGuild;
        private UILabel labAge;
        private UILabel labSex;
        private UILabel labAddress;
        private UILabel labConstellation;
        private UISprite spSex;
        private UILabel labDesc;
        private UIWidgetContainer wcDesc;
        /// <summary>
        /// Clickable area for changing the avatar; it is shown only in the player's own zone and is
        /// gated by OnAvatarOptionClick.
        /// </summary>
        private UIWidgetContainer addImage;
        private GameObject objDescTip;

        private Button btn_setting;
        private Button btn_follow;
        private Button btn_MyZone;
        private UILabel labTitle;
        private HeadSpriteIcon roleAvatarImg;
        /// <summary>
        /// Placeholder shown instead of roleAvatarImg when UpdateAvatar finds no usable custom
        /// icon; its child label NoneLbl carries the reason text.
        /// </summary>
        private GameObject noneHead;
        /// <summary>
        /// Emotion panel currently in use, either defEmotionPkg or a panel passed to OpenEmotions;
        /// EmotionOnClick and the mask click hide whichever one this holds.
        /// </summary>
        private GameObject emotionPkgView;

        public UIToggle ckb_dongtai;
        public UIToggle ckb_redian;
        public UIToggle ckb_liuyan;

        private GameObject InfoObj;
        private UILabel NoneLbl;

        /// <summary>
        /// Red-dot object under the message toggle, switched each frame by Update.
        /// </summary>
        private GameObject hhhd_liuyan;

        private bool isInit = false;

        readonly int CDtime = 3;

        private int LastClickTime = 0;

        ///<summary>
        ///默认分享表情页面
        ///</summary>
        private GameObject defEmotionPkg;
        /// <summary>
        /// Input that emotion codes are appended to; OpenEmotions must have set it before an
        /// emotion button is clicked, because EmotionOnClick reads it without a null check.
        /// </summary>
        private UIInput msgInput;

        public override string url { get { return "UI/Community/CommunityView.assetbundle"; } }

        public override bool isDestroy { get { return true; } }

        protected override void Init()
        {
            // Opens the child views and builds the widget bindings in order, then sets isInit.
            this.FindInChild<Button>("btn_close").onClick = (GameObject o) => { CloseView(); };

            ckb_dongtai = this.FindInChild<UIToggle>("left/ckb_dongtai");
            ckb_dongtai.onStateChange = OnDynamics;

            ckb_liuyan = this.FindInChild<UIToggle>("left/ckb_liuyan");
            ckb_liuyan.onStateChange = OnEvdevanYan;
            
            ckb_redian = this.FindInChild<UIToggle>("left/ckb_redian");
            ckb_redian.onStateChange = OnReDian;
            // The hot tab is offered only in the player's own zone; roleId must already be set by
            // the OpenView overload before Init runs.
            ckb_redian.SetActive(roleId == MeVo.instance.Id);           
            
            InfoObj = FindChild("InfoObj");
            hhhd_liuyan = ckb_liuyan.gameObject.FindChild("hhhd");
            // If CommunityDynamicsView fails its static initialisation, this view is closed and
            // hidden, and an alert offers NewAPPDownLoad as its action.
            try
            {
                Singleton<CommunityDynamicsView>.Instance.gameObject = FindChild("dongtai");
                Singleton<CommunityDynamicsView>.Instance.OpenView();
            }
            catch (TypeInitializationException)
            {
                CloseView();
                gameObject.SetActive(false);
                ConfirmMgr.Instance.ShowSelectOneAlert(LanguageManager.GetWord("CommunityView.Error_100"), "CommunityView_ToNewDownLoad", NewAPPDownLoad, LanguageManager.GetWord("CommunityView_1500"));
            }

            Singleton<CommunityEvdevanYanView>.Instance.gameObject = FindChild("liuyan");
            Singleton<CommunityEvdevanYanView>.Instance.OpenView();

            Singleton<CommunityTipsView>.Instance.gameObject = FindChild("tips");
            Singleton<CommunityTipsView>.Instance.OpenView();

            Singleton<CommunityReplyView>.Instance.gameObject = FindChild("reply");
            Singleton<CommunityReplyView>.Instance.OpenView();

            Singleton<CommunityInteractiveView>.Instance.gameObject = FindChild("interactive");
            Singleton<CommunityInteractiveView>.Instance.OpenView();
            // The interactive view is opened so its setup runs, then hidden until something else
            // shows it.
            Singleton<CommunityInteractiveView>.Instance.gameObject.SetActive(false);

            labName = this.FindInChild<UILabel>("InfoObj/name");
            labLvl = this.FindInChild<UILabel>("InfoObj/lvl");
            labGuild = this.FindInChild<UILabel>("InfoObj/guild");
            labConstellation = this.FindInChild<UILabel>("InfoObj/constellation");
            labAge = this.FindInChild<UILabel>("InfoObj/age");
            labSex = this.FindInChild<UILabel>("InfoObj/sex");
            spSex = this.FindInChild<UISprite>("InfoObj/sex/Sprite");
            labAddress = this.FindInChild<UILabel>("InfoObj/address");
            labDesc = this.FindInChild<UILabel>("InfoObj/desc");
            wcDesc = this.FindInChild<UIWidgetContainer>("InfoObj/desc");
            wcDesc.onClick = OnSetDesc;
            btn_setting = this.FindInChild<Button>("InfoObj/btn_setting");
            btn_setting.onClick = OnSetting;
            btn_follow = this.FindInChild<Button>("btn_follow");
            btn_follow.onClick = OnFollow;
            btn_MyZone = this.FindInChild<Button>("btn_MyZone");
            btn_MyZone.onClick = OnMyZone;
            // The address and sex labels share OnSetting with the settings button, so tapping them
            // also opens the settings view in the owner's own zone.
            this.FindInChild<UIWidgetContainer>("InfoObj/address").onClick = OnSetting;
            this.FindInChild<UIWidgetContainer>("InfoObj/sex").onClick = OnSetting;
            objDescTip = FindChild("InfoObj/desc/tip");
            labTitle = this.FindInChild<UILabel>("diban/title");
            addImage = this.FindInChild<UIWidgetContainer>("InfoObj/addImage");
            addImage.onClick = OnAvatarOptionClick;
            roleAvatarImg = FindChild("InfoObj/head/RoleAvatarImg").AddMissingComponent<HeadSpriteIcon>();
            // The avatar image starts hidden and the placeholder visible; UpdateAvatar swaps them
            // once zone info arrives.
            roleAvatarImg.gameObject.SetActive(false);
            noneHead = FindChild("InfoObj/head/none");
            NoneLbl = noneHead.gameObject.FindInChild<UILabel>("Label");
            noneHead.SetActive(true);
            // The built-in emotion panel is kept in defEmotionPkg so that OpenEmotions can fall
            // back to it when it is called without a panel.
            emotionPkgView = defEmotionPkg = this.FindInChild<Transform>("bq").gameObject;
            emotionPkgView.SetActive(false);
            initEmotions(emotionPkgView);

            isInit = true;
        }

        private void OnMyZone(GameObject go)
        {
            // Closing first resets the children and state of the zone being viewed; OpenView then
            // reloads the same singleton with the local player's id.
            CloseView();
            Singleton<CommunityView>.Instance.OpenView(MeVo.instance.Id);
        }

        private void OnFollow(GameObject go)
        {
            // Sends the opposite of the current follow state: isFollow 1 requests false and any
            // other value requests true. The button label is refreshed later by UpdateBtnFollow
            // when CommunityMode reports code 12.
            bool value = zoneInfoMsg.isFollow == 1 ? false : true;
            Singleton<CommunityControl>.Instance.SetFollow(roleId, value);
        }


        /**
         @param input 绑定的输入框
         @param emotionPkg 表情包面板 ，为空则默认
        */
        public void OpenEmotions(UIInput input, GameObject emotionPkg = null)
        {
            // The input and panel are stored so that EmotionOnClick knows where to write and which
            // panel to hide.
            msgInput = input;
            if (emotionPkg == null)
                emotionPkgView = defEmotionPkg;
            else
                emotionPkgView = emotionPkg;

            emotionPkgView.SetActive(true);
        }


        public void initEmotions(GameObject emotionPkgView)
        {
            // Tapping the mask hides the panel passed here, not emotionPkgView, so each panel
            // bound by this method closes itself.
            emotionPkgView.FindInChild<UIWidgetContainer>("mask").onClick = (go) =>
            {
                emotionPkgView.SetActive(false);
            };

            var packge = emotionPkgView.FindInChild<Transform>("bq_packge");

            // Each child of bq_packge is one emotion button; its GameObject name is both the
            // sprite key and the code written into the input.
            foreach (Transform trans in packge)
            {
                var sprite = trans.GetComponent<UISprite>();
                // Every emotion sprite is pointed at ChatAtlas, sized to 36 and given
                // EmotionOnClick as its click handler.
                sprite.atlas = Singleton<AtlasManager>.Instance.GetAtlas("ChatAtlas");
                ResetSpriteSize(sprite, 36);
                trans.GetComponent<Button>().onClick = EmotionOnClick;

                // Adds each emotion name to ChatMode.emoDic, keyed by the same name that
                // EmotionOnClick writes after "/".
                Singleton<ChatMode>.Instance.emoDic[trans.name] = true;
            }
        }

        private void EmotionOnClick(GameObject go)
        {
            emotionPkgView.SetActive(false);
            // The text inserted is "/" plus the button name. If characterLimit is 10, the value
            // "abcdefg" (7 characters) and the expression "/12" (3 characters) give 10, which is
            // not over the limit, so the code is appended.
            var expression = "/" + go.name;

            // A characterLimit of 0 is treated as no limit. An expression that would go over a
            // nonzero limit is dropped whole rather than cut.
            if (msgInput.characterLimit == 0 || (msgInput.value + expression).Length <= msgInput.characterLimit)
                msgInput.value += expression;
        }

        protected void ResetSpriteSize(UISprite sprite, int size)
        {
            // The sprite's size is taken from its atlas entry; if spriteName is not found in the
            // atlas, the widget is left as it was.
            var spData = sprite.atlas.GetSprite(sprite.spriteName);

            if (spData != null)
            {
                // For a wider sprite the height is set and the width follows it through aspect
                // ratio 1; otherwise the width is set and the height follows. Either way the
                // result is a size-by-size square, 36 by 36 for emotions.
                if (spData.width > spData.height)
                {
                    sprite.aspectRatio = 1;
                    sprite.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnHeight;
                    sprite.height = size;
                }
                else
                {
                    sprite.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnWidth;
                    sprite.aspectRatio = 1;
                    sprite.width = size;
                }
            }
        }

        private void UpdateHeadIconInfo()
        {
        }

        public override void Update()
        {
            // Runs every frame, so the message tab's red dot follows IsShowZoneMessageTip, which
            // OnEvdevanYan clears when the tab is opened.
            hhhd_liuyan.SetActive(Singleton<CommunityMode>.Instance.IsShowZoneMessageTip);
        }

        void UpdateAvatar()
        {
            if (zoneInfoMsg == null)
                return;

            bool showRoleAvatar = false;

            // The empty string, "1" and "2" each show the placeholder with its own text; any other
            // customIcon value is handed to the head icon as an image key.
            if (zoneInfoMsg.customIcon == string.Empty)
            {
                showRoleAvatar = false;
                NoneLbl.text = LanguageManager.GetWord("CommunityView_1600");
            }
            else if (zoneInfoMsg.customIcon == "1")
            {
                showRoleAvatar = false;
                NoneLbl.text = LanguageManager.GetWord("CommunityView_1700");
            }
            else if (zoneInfoMsg.customIcon == "2")
            {
                showRoleAvatar = false;
                NoneLbl.text = LanguageManager.GetWord("CommunityView_1800");
            }
            else
            {
                showRoleAvatar = true;
            }
            noneHead.SetActive(!showRoleAvatar);
            roleAvatarImg.gameObject.SetActive(showRoleAvatar);
            if (showRoleAvatar)
            {
                // Also used when RoleMode reports an avatar upload, which redraws from the same
                // zoneInfoMsg fields.
                roleAvatarImg.SetInfo(roleId, zoneInfoMsg.job, zoneInfoMsg.customIcon, false);
            }
        }

        void OnSetDesc(GameObject go)
        {
            // The current label text is passed in so the edit view starts from the existing
            // description. In another player's zone wcDesc has been destroyed, so this handler no
            // longer fires.
            Singleton<CommunitySetDescView>.Instance.OpenView(labDesc.text);
        }
        void OnSetting(GameObject go)
        {
            // Settings can only be opened for the player's own zone; the handler is shared by the
            // settings button and the address and sex labels.
            if (roleId != MeVo.instance.Id)
                return;
            Singleton<CommunitySettingView>.Instance.OpenView();
        }

        protected override void HandleAfterOpenView()
        {
            // The waiting view stays up until DataUpdatedWithParam gets code 1 and closes it.
            Singleton<CommunityMode>.Instance.isFirstShowRedTips = false;
            Singleton<WaitingView>.Instance.OpenView();
            Singleton<CommunityControl>.Instance.GetInfo(roleId);
        }

        public override void RegisterUpdateHandler()
        {
            // Each handler added here is removed in CancelUpdateHandler; the two lists must stay
            // paired, or a closed view keeps receiving events.
            Singleton<CommunityMode>.Instance.dataUpdated += UpdateView;
            Singleton<CommunityMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
            Singleton<RoleMode>.Instance.dataUpdatedWithParam += RoleModeDataUpdatedWithParam;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<CommunityMode>.Instance.dataUpdated -= UpdateView;
            Singleton<CommunityMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
            Singleton<RoleMode>.Instance.dataUpdatedWithParam -= RoleModeDataUpdatedWithParam;
        }

        void UpdateView(object sender, int code)
        {
            if (sender == Singleton<CommunityMode>.Instance)
            {
                // Only code 14 from CommunityMode itself is handled; it switches to the dynamics
                // tab.
                if (code == 14)
                {
                    TurnToDynamics();
                }
            }
        }

        void RoleModeDataUpdatedWithParam(object sender, int code, object param)
        {
            if (code == Singleton<RoleMode>.Instance.Update_AVATAR_UPLOAD)
            {
                UpdateAvatar();
            }
        }

        void DataUpdatedWithParam(object sender, int code, object param)
        {
            if (code == 1)
            {
                Singleton<WaitingView>.Instance.CloseView();
                zoneInfoMsg = (ZoneInfoMsg_76_1)param;
                // The message tab is offered only when the zone owner is on the same server as the
                // local player.
                bool showLiuyan = zoneInfoMsg.servId == MeVo.instance.servId;
                // initOpenLiuyan is used once per open: it is cleared here, so later code 1 events
                // do not switch tabs again.
                if (initOpenLiuyan)
                {
                    initOpenLiuyan = false;
                    if (showLiuyan)
                    {
                        // A zero-delay timer switches the message toggle on after this handler
                        // returns rather than during it.
                        vp_Timer.In(0, () =>
                        {
                            ckb_liuyan.value = true;
                        });
                    }
                }
                ckb_liuyan.SetActive(showLiuyan);
                labName.text = zoneInfoMsg.name;
                if (zoneInfoMsg.guildName != string.Empty)
                {
                    labGuild.text = zoneInfoMsg.guildName;
                }
                else
                {
                    labGuild.text = LanguageManager.GetWord("CommunityView_1900");//无门派
                }
                labLvl.text = Singleton<RoleRebornMode>.Instance.GetRebornAndLv(zoneInfoMsg.lvl) + LanguageManager.GetWord("CommunityView_2000");
                SetBirthday(labAge, zoneInfoMsg.birthday);
                SetSex(zoneInfoMsg.sex);
                SetCity(zoneInfoMsg.city);
                SetNote(zoneInfoMsg.note);
                // A birthday of 0 leaves the constellation label unchanged, while SetBirthday
                // clears the age label.
                if (zoneInfoMsg.birthday > 0)
                {
                    labConstellation.text = GetAtomFromBirthday(TimeUtil.GetTime(zoneInfoMsg.birthday));
                }
                // In the player's own zone the owner controls are shown and the follow and
                // own-zone buttons hidden; another player's zone gets the reverse.
                if (roleId == MeVo.instance.Id)
                {
                    labTitle.text = LanguageManager.GetWord("CommunityView_100");
                    btn_setting.SetActive(true);
                    btn_follow.SetActive(false);
                    btn_MyZone.SetActive(false);
                    addImage.SetActive(true);
                    Singleton<CommunityDynamicsView>.Instance.SetIsMy(true);
                    Singleton<CommunityEvdevanYanView>.Instance.SetIsMy(true, showLiuyan);
                    Singleton<CommunityMode>.Instance.GetNextZoneMomentsPage(1);
                }
                else
                {
                    bool friend = Singleton<FriendMode>.Instance.findFriend(roleId) != null ? true : false;
                    labTitle.text = zoneInfoMsg.name + LanguageManager.GetWord("CommunityView_200");
                    btn_setting.SetActive(false);
                    btn_follow.SetActive(true);
                    btn_MyZone.SetActive(true);
                    objDescTip.SetActive(false);
                    addImage.SetActive(false);
                    // The description container is destroyed, not hidden, so the description
                    // cannot be clicked to edit it for the rest of this view instance.
                    UnityEngine.Object.Destroy(wcDesc);
                    Singleton<CommunityDynamicsView>.Instance.SetIsMy(false);
                    // The friend flag, taken from FriendMode's lookup, is passed only in the
                    // other-player case.
                    Singleton<CommunityEvdevanYanView>.Instance.SetIsMy(false, showLiuyan, friend);
                    Singleton<CommunityMode>.Instance.GetNextZoneMomentsPage(roleId);
                    UpdateBtnFollow();
                }
                UpdateAvatar();
                // Message paging is requested only after zone info has arrived, so it always uses
                // the roleId of the zone being shown.
                GetNextMessagePage();
            }
            else if (code == 12)
            {
                UpdateBtnFollow();
            }
            else if (code == 8)
            {
                string note = (string)param;
                SetNote(note);
            }
            else if (code == 2)
            {
                byte sex = (byte)param;
                SetSex(sex);
            }
            else if (code == 3)
            {
                uint birthday = (uint)param;
                SetBirthday(labAge, birthday);
                // Like the full update, the constellation is refreshed only for a nonzero
                // birthday.
                if (birthday > 0)
                {
                    labConstellation.text = GetAtomFromBirthday(TimeUtil.GetTime(birthday));
                }
            }
            else if (code == 4)
            {
                uint city = (uint)param;
                SetCity(city);
            }
        }

        void UpdateBtnFollow()
        {
            // Can run before any zone info has arrived, for example on an early code 12, so a
            // missing message leaves the label as it is.
            if (zoneInfoMsg == null)
                return;
            // The label text depends only on whether isFollow is 1.
            btn_follow.label.text = zoneInfoMsg.isFollow == 1 ? LanguageManager.GetWord("CommunityView_2100") : LanguageManager.GetWord("CommunityView_2200");
        }

        public void GetNextMessagePage()
        {
            // Public so that other views can load more messages for the zone owner currently
            // shown.
            Singleton<CommunityMode>.Instance.GetNextMessagePage(roleId);
        }

        void SetNote(string note)
        {
            labDesc.text = note;
            // The "add description" tip shows only while the note is null or empty.
            objDescTip.SetActive(string.IsNullOrEmpty(note));
        }

        void SetCity(uint city)
        {
            // A city of 0 clears the address label.
            if (city == 0)
            {
                labAddress.text = null;
            }
            else
            {
                // The value packs two table ids: city / 10000 is the province and city % 10000 is
                // the city. For 110105 that gives province 11 and city 105, which are looked up in
                // SysCityVo and shown as "province-city".
                uint provinceId = city / 10000;
                if (provinceId > 0)
                {
                    var dataProvince = BaseDataMgr.instance.GetDataById<SysCityVo>(provinceId);
                    if (dataProvince != null)
                    {
                        labAddress.text = dataProvince.name;
                    }
                }
                uint cityId = city % 10000;
                if (cityId > 0)
                {
                    var dataCity = BaseDataMgr.instance.GetDataById<SysCityVo>(cityId);
                    if (dataCity != null)
                    {
                        // The dash is added only when a province name is already in the label, so
                        // a value with no province shows just the city name.
                        if (!string.IsNullOrEmpty(labAddress.text))
                        {
                            labAddress.text += "-";
                        }
                        labAddress.text += dataCity.name;
                    }
                }
            }
        }

        /// <summary>
        /// Static so that other views can fill an age label from the same second-based birthday
        /// value; a birthday of 0 clears the label.
        /// </summary>
        public static void SetBirthday(UILabel labAge, uint birthday)
        {
            labAge.text = birthday > 0 ? (CalculateAgeCorrect(TimeUtil.GetTime(birthday), System.DateTime.Now)).ToString() : null;
        }

        void SetSex(byte sex)
        {
            // Sex 0 clears both the symbol and the sprite. Value 1 takes the first symbol and
            // sprite, and any other nonzero value takes the second pair.
            if (sex == 0)
            {
                labSex.text = string.Empty;
                spSex.spriteName = string.Empty;
            }
            else
            {
                labSex.color = Color.white;
                labSex.text = (sex == 1) ? "♂" : "♀";
                spSex.spriteName = (sex == 1) ? "kj_ditu_2" : "kj_ditu_1";
            }
        }

        private static int CalculateAgeCorrect(DateTime birthDate, DateTime now)
        {
            // The year difference is reduced by one when this year's birthday has not yet come.
            // Born on month 6 day 15 and checked on month 6 day 14, twenty-four years on, the
            // result is 24 - 1 = 23. A birth date in the future is clamped to 0.
            int age = now.Year - birthDate.Year;

            if (now.Month < birthDate.Month || (now.Month == birthDate.Month && now.Day < birthDate.Day))
            {
                age--;
            }

            if (age < 0)
            {
                age = 0;
            }

            return age;
        }


        /// <summary>
        /// 根据生日得到星座
        /// </summary>
        /// <param name="dtBirthDay"></param>
        /// <returns></returns>
        public string GetAtomFromBirthday(DateTime dtBirthDay)
        {
            // The date is turned into a number of the form month.day. For example, month 3 day 25
            // becomes the text "3.25" and then 3.25f, which is compared against the start dates in
            // dates.
            float month = Convert.ToSingle(dtBirthDay.ToString("M.dd"));
            float[] dates = new float[] { 1.2f, 2.2f, 3.21f, 4.21f, 5.21f, 6.22f, 7.23f, 8.23f, 9.23f, 10.23f, 11.21f, 12.22f, 13.2f };
            string[] constellations = new string[] { LanguageManager.GetWord("CommunityView_300"), LanguageManager.GetWord("CommunityView_400"),
                                                    LanguageManager.GetWord("CommunityView_500"), LanguageManager.GetWord("CommunityView_600"),
                                                    LanguageManager.GetWord("CommunityView_700"), LanguageManager.GetWord("CommunityView_800"),
                                                    LanguageManager.GetWord("CommunityView_900"), LanguageManager.GetWord("CommunityView_1000"),
                                                    LanguageManager.GetWord("CommunityView_1100"), LanguageManager.GetWord("CommunityView_1200"),
                                                    LanguageManager.GetWord("CommunityView_1300"), LanguageManager.GetWord("CommunityView_1400") };

            string result = string.Empty;
            // The loop stops at the first range that holds the value; 3.25 stops at i = 2, since
            // 3.21 <= 3.25 < 4.21. A value inside no range, such as 1.05 early in month 1, runs to
            // the end and keeps constellations[11], the same result as 12.25.
            for (int i = 0; i < dates.Length - 1; i++)
            {
                result = constellations[i];
                if (dates[i] <= month && dates[i + 1] > month)
                    break;
            }

            return result;
        }

        private void OnEvdevanYan(bool state)
        {
            // Opening the message tab clears IsShowZoneMessageTip, which Update shows as the red
            // dot, and hides the tips and reply views.
            if (state)
            {
                InfoObj.SetActive(true);
                Singleton<CommunityMode>.Instance.IsShowZoneMessageTip = false;
                Singleton<CommunityEvdevanYanView>.Instance.gameObject.SetActive(true);
                Singleton<CommunityTipsView>.Instance.gameObject.SetActive(false);
                Singleton<CommunityReplyView>.Instance.gameObject.SetActive(false);
            }
            else
            {
                Singleton<CommunityEvdevanYanView>.Instance.gameObject.SetActive(false);
            }
        }

        private void OnReDian(bool state)
        {
            if (state)
            {
                // The hot tab hides the profile block and reuses CommunityDynamicsView in its hot
                // mode through SetHot.
                InfoObj.SetActive(false);
                Singleton<CommunityDynamicsView>.Instance.gameObject.SetActive(true);
                Singleton<CommunityEvdevanYanView>.Instance.gameObject.SetActive(false);
                Singleton<CommunityTipsView>.Instance.gameObject.SetActive(false);
                Singleton<CommunityReplyView>.Instance.gameObject.SetActive(false);

                Singleton<CommunityDynamicsView>.Instance.SetHot();
            }
            else
            {
                // The dynamics view is shared with the dynamics tab, so it is hidden only if that
                // tab is not also on.
                if (ckb_dongtai.value == false)
                {
                    Singleton<CommunityDynamicsView>.Instance.gameObject.SetActive(false);
                }
            }
        }

        public void TurnToDynamics()
        {
            // Setting the toggle value makes OnDynamics do the actual switching.
            ckb_dongtai.value = true;
        }

        private void OnDynamics(bool state)
        {
            if (state)
            {
                InfoObj.SetActive(true);
                if (roleId == MeVo.instance.Id)
                {
                    // In the player's own zone, CommunityMode is told to raise event 13 each time
                    // the dynamics tab opens.
                    Singleton<CommunityMode>.Instance.DataUpdate(13);
                }
                Singleton<CommunityTipsView>.Instance.gameObject.SetActive(false);
                Singleton<CommunityReplyView>.Instance.gameObject.SetActive(false);
                Singleton<CommunityEvdevanYanView>.Instance.gameObject.SetActive(false);
                // SetDef puts the shared dynamics view back into its default mode, undoing SetHot
                // from the hot tab.
                Singleton<CommunityDynamicsView>.Instance.SetDef();
                Singleton<CommunityDynamicsView>.Instance.gameObject.SetActive(true);
            }
            else
            {
                // When the hot toggle is not active in the hierarchy, as in another player's zone,
                // its value is ignored and the shared view is hidden.
                if (!ckb_redian.gameObject.activeInHierarchy || ckb_redian.value == false)
                {
                    Singleton<CommunityDynamicsView>.Instance.gameObject.SetActive(false);
                }
            }
        }

        protected override void HandleBeforeCloseView()
        {
            Singleton<CommunityMode>.Instance.isShowRedTips = false;

            // Child views are closed before the base close, and CommunityMode data is cleared
            // after it, so the next open starts from an empty model.
            Singleton<CommunityDynamicsView>.Instance.CloseView();
            Singleton<CommunityEvdevanYanView>.Instance.CloseView();
            Singleton<CommunityTipsView>.Instance.CloseView();
            Singleton<CommunityReplyView>.Instance.CloseView();
            Singleton<CommunityInteractiveView>.Instance.CloseView();
            base.HandleBeforeCloseView();
            Singleton<CommunityMode>.Instance.ClearData();

            // When opened with isFromFriend, closing reopens FriendView once the open-state check
            // for 200 passes; the flag is reset first, so this happens once.
            if (isFromFriend)
            {
                isFromFriend = false;
                if (OpenLevelLimitManager.CheckOpenState(200, false))
                {
                    Singleton<FriendView>.Instance.OpenView();
                }
            }
        }

        public override int panelID
        {
            get
            {
                return 329;
            }
        }
        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }
        /// <summary>
        /// Owner of the zone being shown; throughout the view, comparing it with MeVo.instance.Id
        /// decides between the own and other-player layout.
        /// </summary>
        ulong roleId;
        //以下是zoneInfo内容
        private bool initOpenLiuyan = false;
        /// <summary>
        /// Latest zone info from code 1, kept for UpdateAvatar, UpdateBtnFollow and OnFollow; it is
        /// null until the first response arrives.
        /// </summary>
        ZoneInfoMsg_76_1 zoneInfoMsg;
        bool isUpdateInfomation = false;
        private bool isFromFriend = false;
        public void OpenView(ulong roleId, bool initOpenLiuyan = false, bool isFromFriend=false)
        {
            this.isFromFriend = isFromFriend;
            try
            {
                // A view that is already open is closed first, so switching to another player runs
                // the whole close-and-open cycle with the new roleId.
                if (IsOpened)
                {
                    CloseView();
                }
                this.roleId = roleId;
                this.initOpenLiuyan = initOpenLiuyan;
                base.OpenView();
            }
            catch
            {
                CloseView();
                if (gameObject)
                    gameObject.SetActive(false);           
                ConfirmMgr.Instance.ShowSelectOneAlert(LanguageManager.GetWord("CommunityView.Error_100"), "CommunityView_ToNewDownLoad", NewAPPDownLoad, LanguageManager.GetWord("CommunityView_2300"));
            }
        }
        public void NewAPPDownLoad()
        {          
            // Opens the address held in ApkUpdateManager.UpdatePkgUrl through Application.OpenURL.
            Application.OpenURL(ApkUpdateManager.UpdatePkgUrl);
        }

        void OnAvatarOptionClick(GameObject obj)
        {
            // The avatar picker opens at level 60 or above, or at vip 2 or above. Otherwise a
            // message is shown, filled with those two thresholds as 2 and 60.
            if (MeVo.instance.Level >= 60 || MeVo.instance.vip >= 2)
            {
                Singleton<AvatarSelectView>.Instance.OpenView();
            }
            else
            {
                Public.Message.MessageManager.Show(string.Format(LanguageManager.GetWord("PersonalZoneView_1000"), 2, 60));
            }
        }
    }
}
