/*
 * Shows a player's personal zone, either the viewer's own or another player's, inside a host panel
 * given at open time, with profile labels, a 3D or custom-photo avatar, a paged message board and
 * a constellation picker. After opening, the view requests zone info and the first message page
 * and stays hidden behind a waiting view until LoveMode reports both through DataUpdated and
 * DataUpdatedWithParam. resetWho then switches the controls between the owner's edit set and a
 * visitor's set by comparing roleId with MeVo.instance.Id. Message items are cloned from one
 * template row, and "/xxx" emoticon codes in their text are swapped for sprites that Update
 * animates every fifth frame.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using com.game.consts;
using com.game.Public.Message;
using com.game.module.test;
using com.game.module.main;
using com.game.vo;
using Com.Game.Module.Chat;
using Com.Game.Module.Manager;
using Com.Game.Module.Guild;
using Com.Game.Module.Waiting;
using Com.Game.Module.Friend;
using Com.Game.Module.Role;
using Proto;
using com.game.Public.Confirm;
using com.game.module.Role;
using com.game.data;
using com.game.module.Bag;
using com.game.module.SkillViewNew;
using com.game.utils;
using com.game.module.Love;
using com.game.module.Community;
using Assets.Scripts.com.game.module.Flower;
using PCustomDataType;
using UnityEngine;

namespace Assets.Scripts.com.game.module.Love
{
    /// <summary>
    /// Personal zone panel nested under a parent UIPanel, with panel depths offset from that
    /// parent; roleId chooses whose zone is shown.
    /// </summary>
    class PersonalZoneView : BaseView<PersonalZoneView>
    {
        #region field

        #region UI part
        UILabel labelPopularity;
        UILabel labelFlower;
        UILabel labelGift;
        UILabel labelFight;
        UILabel labelLv;
        UILabel labelFaction;
        UILabel labelTitle;
        UILabel labelBeforeName;

        UILabel labelName;
        UILabel labelTitleName;
        UILabel labelSex;


        UnityEngine.GameObject goSexTog;
        UnityEngine.GameObject goI;
        UnityEngine.GameObject goOther;
        UnityEngine.GameObject goMsgInput;
        UnityEngine.GameObject goFace;
        UnityEngine.GameObject roleDisplay;

        UnityEngine.GameObject goFlowerTips;
        UnityEngine.GameObject goPopularityTips;
        UnityEngine.GameObject goGiftTips;

        UnityEngine.GameObject goNoMsg;

        UnityEngine.GameObject RoleAvatarGO;
        UIInput inputMsg;
        UIInput inputSign;

        Button btn_AvatarOption;
        Button btn_AvatarReturn;
        HeadSpriteIcon roleAvatarImg;

        #region face
        /// <summary>
        /// Keys are the child names under bq_package, filled by initFaces; replaceFace accepts a
        /// three-character id after '/' only when it is a key here.
        /// </summary>
        Dictionary<string, bool> dicFace = new Dictionary<string, bool>();// 表情字典，初始化时生成
        /// <summary>
        /// updateMsg clears this list before rebuilding, setFace appends to it, and Update cycles
        /// the frame of every sprite in it.
        /// </summary>
        List<UISprite> spFaces = new List<UISprite>();// 生成的聊天内容中的表情
        #endregion


        SpinWithMouse swm;
        RoleDisplay role;
        #endregion



        /// <summary>
        /// Zone owner, set by each OpenView overload before base.OpenView; equality with
        /// MeVo.instance.Id means the viewer is looking at their own zone.
        /// </summary>
        ulong roleId;
        string roleName;
        byte loveState;
        enum ManagerMode
        {
            Normal,
            Manager,
        }
        UIGrid gridMsg;
        UIScrollView svMsg;
        /// <summary>
        /// Item 0 wraps the template row messages/grid/0 and further items are clones of its
        /// GameObject, so this list must keep at least one entry while updateMsg runs.
        /// </summary>
        List<MsgItem> listMsgItems = new List<MsgItem>();
        /// <summary>
        /// Local y of the scroll view captured in Init, the baseline for the load-more threshold in
        /// onDragProcess.
        /// </summary>
        float svMsgY;
        float itemH;
        /// <summary>
        /// True while a next-page request is pending; onDragProcess requests nothing while it is
        /// set, and updateMsg and Clear reset it.
        /// </summary>
        bool isGetMsg;


        #region buttons
        Button btnAddFri;
        Button btnSayLove;
        Button btnFlower;
        Button btnLike;
        Button btnGiftAdd;
        Button btnManager;
        public Button btnHome;
        UISprite hhhdHome;
        #endregion

        /// <summary>
        /// Frame counter for Update; the emoticon animation only advances when it is a multiple of
        /// 5.
        /// </summary>
        UInt32 updateFrame = 0;

        UISprite spVip;

        ulong loveId;
        /// <summary>
        /// Set by the info reply (code 0); setVisible shows the view only when this and isMsgGet
        /// are both true.
        /// </summary>
        bool isInfoGet;
        bool isMsgGet;

        UIToggle togMale;
        UIToggle togFemale;

        /// <summary>
        /// selectSex is what the sex toggles last chose and curSex is what the server reported;
        /// HandleBeforeCloseView sends selectSex only when they differ.
        /// </summary>
        LoveMode.ZoneSex selectSex;
        LoveMode.ZoneSex curSex;
        #endregion

        #region constellation

        UILabel lbl_constName = null;
        UnityEngine.GameObject constBg = null;
        UnityEngine.GameObject constView = null;
        UnityEngine.GameObject xz = null;

        Button btn_constSelect = null;
        Button btn_constClose = null;
        UIGrid constGrid = null;
        private bool openOrCloseConstView = false;
        /// <summary>
        /// The array index is the constellation id; it is stored as a decimal string in
        /// curConstName, and consteToges has the same 12 slots.
        /// </summary>
        private string[] constellationes = new string[] { LanguageManager.GetWord("PersonalZoneView_1100"), LanguageManager.GetWord("PersonalZoneView_1200"), LanguageManager.GetWord("PersonalZoneView_1300"), LanguageManager.GetWord("PersonalZoneView_1400"), 
            LanguageManager.GetWord("PersonalZoneView_1500"), LanguageManager.GetWord("PersonalZoneView_1600"), LanguageManager.GetWord("PersonalZoneView_1700"), LanguageManager.GetWord("PersonalZoneView_1800"), LanguageManager.GetWord("PersonalZoneView_1900"), LanguageManager.GetWord("PersonalZoneView_2000"), LanguageManager.GetWord("PersonalZoneView_2100"), LanguageManager.GetWord("PersonalZoneView_2200") }; //星座12个
        private UIToggle[] consteToges = new UIToggle[12];
        /// <summary>
        /// Empty means no constellation chosen; otherwise a decimal index into constellationes, set
        /// by server code 21 or by selectConstellation.
        /// </summary>
        private string curConstName = string.Empty;
        #endregion

        #region beforeName
        private UnityEngine.GameObject goBeforeNameView;
        private UILabel labelBeforeNames;
        #endregion

        #region ManagerMode
        ManagerMode mode;
        #endregion

        #region FriendLimit
        bool isFriLimit;

        #endregion

        #region Init

        public override string url
        {
            get
            {
                return "UI/Love/PersonalZoneView.assetbundle";
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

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

        /// <summary>
        /// Set only by the two OpenView overloads that take a panel; Init dereferences it, so it
        /// must be non-null when Init runs.
        /// </summary>
        private UIPanel parentPanel;

        /// <summary>
        /// Runs once per created view: it reparents under parentPanel with an identity transform,
        /// caches widgets, wires every button, builds the constellation toggles and sets panel
        /// depths relative to the parent.
        /// </summary>
        protected override void Init()
        {
            gameObject.transform.parent = parentPanel.transform;
            gameObject.transform.localPosition = Vector3.zero;
            gameObject.transform.localRotation = Quaternion.identity;
            gameObject.transform.localScale = Vector3.one;

            FindInChild<Button>("messageInput/btnFace").onClick = delegate(GameObject o)
            {
                goFace.SetActive(true);
            };

            FindInChild<Button>("messageInput/btnMessage").onClick = onBtnMsg;
            // Leaving message input restores the owner or visitor button set and reapplies the
            // avatar choice.
            FindInChild<Button>("messageInput/btnReturn").onClick = delegate(GameObject go)
            {
                resetWho();
                UpdateAvatar();
            };

            FindInChild<Button>("Other/btnMessage").onClick = showInputMsg;

            btnAddFri = FindInChild<Button>("Other/Other/btnAddFri");
            btnAddFri.onClick = delegate(GameObject o)
            {
                FriendControl.GetInstance().SendFriendAskInfo(roleId);
            };

            btnSayLove = FindInChild<Button>("Other/Other/btnSayLove");
            btnSayLove.SetActive(false);

            btnLike = FindInChild<Button>("Other/Other/btnLike");
            // Sends a like for the zone owner; a waiting view is opened against the button first.
            btnLike.onClick = delegate(GameObject o)
            {
                WaitingView.Instance.DelayOpenView(btnLike);
                LoveControl.Instance.Like(roleId);
            };

            btnFlower = FindInChild<Button>("Other/Other/btnFlower");
            // Closes LoveView before opening the flower view aimed at the zone owner.
            FindInChild<Button>("Other/Other/btnFlower").onClick = delegate(GameObject o)
            {
                LoveView.Instance.CloseView();
                FlowerView.Instance.OpenView(roleId);
            };

            FindInChild<Button>("I/btnMessage").onClick = showInputMsg;

            FindInChild<Button>("I/btnShake").onClick = delegate(GameObject o)
            {
                ShakeView.Instance.OpenView();
            };

            FindInChild<Button>("I/btnShow").onClick = onShow;

            btnHome = FindInChild<Button>("I/btnHome");
            btnHome.onClick = onHomeClick;
            hhhdHome = NGUITools.FindInChild<UISprite>(btnHome.gameObject, "red");

            btnManager = FindInChild<Button>("I/btnManager");
            btnManager.onClick = onBtnManager;

            btnGiftAdd = FindInChild<Button>("btnGiftAdd");
            btnGiftAdd.onClick = onGiftAddClick;


            labelPopularity = FindInChild<UILabel>("popularity");
            labelFlower = FindInChild<UILabel>("flower");
            labelGift = FindInChild<UILabel>("gift");
            labelFight = FindInChild<UILabel>("fight");
            labelLv = FindInChild<UILabel>("lv");
            labelFaction = FindInChild<UILabel>("faction");
            labelTitle = FindInChild<UILabel>("title");
            labelTitleName = FindInChild<UILabel>("titleName");
            labelBeforeName = FindInChild<UILabel>("beforeName");
            // The former-names popup opens only when the beforeName label has text.
            FindInChild<UIWidgetContainer>("beforeName").onClick = (o) =>
            {
                if (!string.IsNullOrEmpty(labelBeforeName.text))
                {
                    goBeforeNameView.SetActive(true);
                }
            };

            goSexTog = FindChild("sexTog");
            labelSex = FindInChild<UILabel>("sex");
            togMale = FindInChild<UIToggle>("sexTog/male");
            // Only the toggle turning on records a choice; nothing is sent until the view closes.
            togMale.onStateChange = delegate(bool b)
            {
                if (b) setSex(LoveMode.ZoneSex.Male);
            };
            togFemale = FindInChild<UIToggle>("sexTog/female");
            togFemale.onStateChange = delegate(bool b)
            {
                if (b) setSex(LoveMode.ZoneSex.Female);
            };

            goNoMsg = FindChild("noMsg");

            labelName = FindInChild<UILabel>("name");



            gridMsg = FindInChild<UIGrid>("messages/grid");
            // Row height of the message grid, used to turn an item count into a scroll distance in
            // onDragProcess.
            itemH = gridMsg.cellHeight;
            svMsg = FindInChild<UIScrollView>("messages");
            svMsg.onDragProcess = onDragProcess;
            svMsgY = svMsg.gameObject.transform.localPosition.y;

            goI = FindChild("I");
            goOther = FindChild("Other");
            goMsgInput = FindChild("messageInput");
            goFace = FindChild("bq");
            goFace.SetActive(false);

            spVip = FindInChild<UISprite>("vip");
            // The VIP sprite is hidden in TW_CHECK function mode.
            if (GameConfig.FuncMode == FUNCTION_MODE.TW_CHECK)
            {
                NGUITools.SetActive(spVip, false);
            }

            inputMsg = FindInChild<UIInput>("messageInput/input");
            inputSign = FindInChild<UIInput>("signInput");
            // Submitting the signature input sends its text through onSign.
            EventDelegate.Add(inputSign.onSubmit, onSign);

            RoleAvatarGO = FindChild("RoleAvatar");

            swm = FindInChild<SpinWithMouse>("RoleAvatar/roleDisplay");
            roleDisplay = FindChild("RoleAvatar/roleDisplay");


            goPopularityTips = FindChild("popularityTips");
            goPopularityTips.SetActive(false);
            // Each tip is visible only while its icon is held down: press shows it and release
            // hides it.
            FindInChild<UIWidgetContainer>("popularityIcon").onPress = delegate(GameObject a, bool b)
            {
                goPopularityTips.SetActive(b);
            };

            goFlowerTips = FindChild("flowerTips");
            goFlowerTips.SetActive(false);
            FindInChild<UIWidgetContainer>("flowerIcon").onPress = delegate(GameObject a, bool b)
            {
                goFlowerTips.SetActive(b);
            };

            goGiftTips = FindChild("giftTips");
            goGiftTips.SetActive(false);
            FindInChild<UIWidgetContainer>("giftIcon").onPress = delegate(GameObject a, bool b)
            {
                goGiftTips.SetActive(b);
            };

            // The first grid row is the clone template; it starts hidden and becomes item 0 of
            // listMsgItems.
            MsgItem msgItem = new MsgItem();
            msgItem.GameObject = FindChild("messages/grid/0");
            msgItem.SetActive(false);
            listMsgItems.Add(msgItem);

            initFaces();

            role = new RoleDisplay();

            FindInChild<UIWidgetContainer>("title").onClick = goLover;
            ViewManager.UnRegister(this);
            // Depths rise from parent + 1 for this panel to + 10 for messages, + 11/+ 12 for the
            // emoticon panel, + 13 for constellations and + 14 for former names, so each popup
            // draws above the layers before it.
            gameObject.GetComponent<UIPanel>().depth = parentPanel.depth + 1;
            NGUITools.FindInChild<UIPanel>(gameObject, "messages").depth = parentPanel.depth + 10;

            goFace.GetComponent<UIPanel>().depth = parentPanel.depth + 11;
            NGUITools.FindInChild<UIPanel>(goFace, "bq_package").depth = parentPanel.depth + 12;

            btn_AvatarOption = FindInChild<Button>("btn_AvatarOption");
            btn_AvatarOption.onClick = OnAvatarOptionClick;
            btn_AvatarOption.SetActive(true);

            btn_AvatarReturn = FindInChild<Button>("btn_AvatarReturn");
            btn_AvatarReturn.onClick = OnAvatarReturnClick;
            btn_AvatarReturn.SetActive(false);

            roleAvatarImg = FindChild("RoleAvatarImg").AddMissingComponent<HeadSpriteIcon>();
            roleAvatarImg.gameObject.SetActive(false);

            goBeforeNameView = FindChild("beforeNameView");
            goBeforeNameView.SetActive(false);
            labelBeforeNames = FindInChild<UILabel>("beforeNameView/names");
            FindInChild<Button>("beforeNameView/btn_close").onClick = (o) =>
            {
                goBeforeNameView.SetActive(false);
            };

            constView = FindChild("constellationView");

            btn_constSelect = FindInChild<Button>("btn_constellation");
            // Toggles the picker; before it shows, updateConsteState checks the toggle that
            // matches the current constellation.
            btn_constSelect.onClick = (go) =>
            {
                openOrCloseConstView = !openOrCloseConstView;
                updateConsteState(curConstName);
                constView.SetActive(openOrCloseConstView);
            };
            lbl_constName = FindInChild<UILabel>("constellationName");
            xz = FindChild("constellationView/Grid/xz0");
            xz.SetActive(false);

            constGrid = FindInChild<UIGrid>("constellationView/Grid");
            // Builds one toggle per constellation, named "0" to "11"; selectConstellation parses
            // UIToggle.current.name back into the index.
            for (int i = 0; i < constellationes.Length; i++)
            {
                GameObject go = NGUITools.AddChild(constGrid.gameObject, xz);
                go.SetActive(true);
                go.name = i.ToString();
                NGUITools.FindInChild<UILabel>(go, "hh").text = constellationes[i];
                consteToges[i] = go.GetComponent<UIToggle>();
                consteToges[i].onStateChange += new UIToggle.OnStateChange(selectConstellation);
            }
            constGrid.Reposition();
            // The close button and the background both close the picker through
            // closeConstellationView, which may send the choice.
            FindInChild<Button>("constellationView/btn_close").onClick += new UIWidgetContainer.VoidDelegate(closeConstellationView);
            FindInChild<UIWidgetContainer>("constellationView/bg").onClick += new UIWidgetContainer.VoidDelegate(closeConstellationView);

            constView.SetActive(false);

            constView.GetComponent<UIPanel>().depth = parentPanel.depth + 13;
            goBeforeNameView.GetComponent<UIPanel>().depth = parentPanel.depth + 14;
        }

        /// <summary>
        /// Opens the partner's community view in place of LoveView; it does nothing while loveId is
        /// 0.
        /// </summary>
        void goLover(GameObject go)
        {
            if (loveId == 0) return;

            LoveView.Instance.CloseView();

            CommunityView.Instance.OpenView(loveId);
        }

        void setSex(LoveMode.ZoneSex zoneSex)
        {
            this.selectSex = zoneSex;
        }

        void onSetCity()
        {
        }

        /// <summary>
        /// Limits showing to once every 5 seconds after LoveMode.SendTime. A guild member (guildId
        /// &gt; 0) picks the world or guild channel in a confirm dialog, and anyone else posts to
        /// world chat.
        /// </summary>
        void onShow(GameObject go)
        {
            if (Time.time - LoveMode.Instance.SendTime > 5.0f)
            {
                if (MeVo.instance.guildId > 0)
                {
                    ConfirmMgr.Instance.ShowCommonAlert(LanguageManager.GetWord("PersonalZoneView_100"),
                    LanguageManager.GetWord("TrumpInfoView_1800"),
                    () => { show(ChatType.World); }, LanguageManager.GetWord("TrumpInfoView_1900"),
                    () => { show(ChatType.Guild); }, LanguageManager.GetWord("TrumpInfoView_1800"));
                }
                else
                {
                    show(ChatType.World);
                }
            }
            else
            {
                MessageManager.Show(LanguageManager.GetWord("TrumpInfoView_2100"), MessageManager.ShowType.NORMAL);
            }
        }

        /// <summary>
        /// Passes the chosen channel and a fixed 1 to LoveControl.Show.
        /// </summary>
        void show(ChatType type)
        {
            LoveControl.Instance.Show(type, 1);
        }

        void onBtnManager(GameObject go)
        {
            if (mode == ManagerMode.Normal)
            {
                setMode(ManagerMode.Manager);
            }
            else
            {
                setMode();
            }
        }

        /// <summary>
        /// Defaults to Normal. Every message item switches between Normal and Del mode and the
        /// manager button is relabelled; updateMsg calls this with no argument, so each refresh
        /// leaves manager mode.
        /// </summary>
        void setMode(ManagerMode mode = ManagerMode.Normal)
        {
            this.mode = mode;
            if (mode == ManagerMode.Normal)
            {
                foreach (var item in listMsgItems)
                {
                    item.SetMode(MsgItem.Mode.Normal);
                }
                btnManager.label.text = LanguageManager.GetWord("PersonalZoneView_200");
            }
            else
            {
                foreach (var item in listMsgItems)
                {
                    item.SetMode(MsgItem.Mode.Del);
                }
                btnManager.label.text = LanguageManager.GetWord("PersonalZoneView_300");
            }
        }

        /// <summary>
        /// A player flagged IsSingleDog gets a message; anyone else enters the love scene.
        /// </summary>
        void onHomeClick(GameObject go)
        {
            if (MeVo.instance.IsSingleDog)
            {
                MessageManager.Show(LanguageManager.GetWord("PersonalZoneView_400"));
            }
            else
            {
                LoveMode.Instance.EnterLoveScene();
            }
        }

        /// <summary>
        /// Sends the sex only when the user changed it and it is not ZoneSex.Not.
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            if (selectSex != curSex && selectSex != LoveMode.ZoneSex.Not)
            {
                LoveControl.Instance.SetSex(selectSex);
            }
        }

        /// <summary>
        /// Blocked below level 40. Otherwise a quick-buy window opens at the gift price from
        /// LoveMode, and the amount bought is sent as a uint to AddGift.
        /// </summary>
        void onGiftAddClick(GameObject go)
        {
            if (MeVo.instance.Level < 40)
            {
                MessageManager.Show(LanguageManager.GetWord("PersonalZoneView_2700"));
                return;
            }
            QuickBuyVo vo = new QuickBuyVo(LanguageManager.GetWord("PersonalZoneView_500"), (int)LoveMode.Instance.GetGiftPrice(), 10, 10, 100, StoreShopConst.MoneyType.Diam_Bind_First, LanguageManager.GetWord("PersonalZoneView_600"));
            QuickBuyWindow.Instance.OpenView(vo, delegate(QuickBuyVo o)
            {
                LoveControl.Instance.AddGift((uint)o.num);
            });
        }

        /// <summary>
        /// When isFriLimit is set, a visitor who is not in the friend list cannot leave a message;
        /// in every other case both button sets hide and the input bar shows.
        /// </summary>
        void showInputMsg(GameObject go)
        {
            if (isFriLimit && roleId != MeVo.instance.Id && FriendMode.Instance.findFriend(roleId) == null)
            {
                MessageManager.Show(LanguageManager.GetWord("PersonalZoneView_700"));
                return;
            }

            goI.SetActive(false);
            goOther.SetActive(false);
            goMsgInput.SetActive(true);
        }

        /// <summary>
        /// Opening with no role id shows the viewer's own zone.
        /// </summary>
        public override void OpenView()
        {
            roleId = MeVo.instance.Id;
            base.OpenView();
        }

        public void OpenView(ulong roleId)
        {
            this.roleId = roleId;
            base.OpenView();
        }

        public void OpenView(UIPanel parentPanel, ulong roleId)
        {
            this.roleId = roleId;
            this.parentPanel = parentPanel;

            base.OpenView();
        }

        public void OpenView(UIPanel parentPanel)
        {
            this.roleId = MeVo.instance.Id;
            this.parentPanel = parentPanel;

            base.OpenView();
        }

        /// <summary>
        /// Clears cached messages, then requests info and the first message page. The view stays
        /// inactive until both replies set their flags and setVisible turns it back on. The zone
        /// message tip is also cleared.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            LoveMode.Instance.listMsg.Clear();
            LoveControl.Instance.GetInfo(roleId);
            LoveControl.Instance.GetMsg(roleId);

            WaitingView.Instance.OpenView();

            if (!isMsgGet && !isInfoGet)
            {
                gameObject.SetActive(false);
            }
            LoveMode.Instance.ZoneMsgTip = false;
        }



        /// <summary>
        /// Asks for the next page once the scroll view's local y reaches svMsgY + (childCount - 5)
        /// * itemH. For example, with svMsgY 0, itemH 100 and 8 children the threshold is 300.
        /// </summary>
        void onDragProcess(Vector3 delta)
        {
            if (isGetMsg) return;

            int number = svMsg.transform.childCount;
            float y = svMsgY + (number - 5) * itemH;
            if (y <= svMsg.transform.localPosition.y)
            {
                getNextMsg();
            }
        }

        /// <summary>
        /// Requests page + 1 only while page &lt; pageSum; the page number is sent as a byte.
        /// </summary>
        void getNextMsg()
        {
            if (LoveMode.Instance.page < LoveMode.Instance.pageSum)
            {
                isGetMsg = true;
                LoveControl.Instance.GetMsg(roleId, (byte)(LoveMode.Instance.page + 1));
            }
        }

        /// <summary>
        /// Empty input is ignored; other text goes through ChatView's content filter before
        /// sending, then the input is cleared.
        /// </summary>
        void onBtnMsg(GameObject go)
        {
            if (!string.IsNullOrEmpty(inputMsg.value))
            {
               string damakuStr = ChatView.Instance.FilterContent(inputMsg.value);

                LoveControl.Instance.Msg(roleId, damakuStr);
                inputMsg.value = string.Empty;
            }
        }

        /// <summary>
        /// The same DataUpdatedWithParam handler serves LoveMode and RoleMode; it tells them apart
        /// by sender, and CancelUpdateHandler removes exactly these three subscriptions.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            LoveMode.Instance.dataUpdated += DataUpdated;
            LoveMode.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
            RoleMode.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
        }


        public override void CancelUpdateHandler()
        {
            LoveMode.Instance.dataUpdated -= DataUpdated;
            LoveMode.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
            RoleMode.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
        }

        /// <summary>
        /// Code 1 from LoveMode means the message list in LoveMode.listMsg was refreshed.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            if (sender == LoveMode.Instance)
            {
                if (code == 1)
                {
                    updateMsg();

                    isMsgGet = true;
                    setVisible();


                }
            }
        }

        /// <summary>
        /// Dispatches by LoveMode code: 0 info, 2 popularity, 3 gift count, 4 signature, 7 deleted
        /// message id, 21 constellation index string, 22 sex. A RoleMode avatar upload refreshes
        /// the avatar.
        /// </summary>
        void DataUpdatedWithParam(object sender, int code, object param)
        {
            if (sender == LoveMode.Instance)
            {
                if (code == 0)
                {
                    ZoneInfoMsg_76_1 msg = param as ZoneInfoMsg_76_1;
                    updateInfo(msg);

                    isInfoGet = true;
                    setVisible();
                    return;
                }

                if (code == 2)
                {
                    uint popularity = (UInt32)param;
                    updatePopularity(popularity);
                    return;
                }
                if (code == 3)
                {
                    uint popularity = (UInt32)param;
                    updateGift(popularity);
                    return;
                }
                if (code == 4)
                {
                    string sign = (string)param;
                    updateSign(sign);
                    return;
                }
                if (code == 7)
                {
                    uint msgId = (UInt32)param;
                    delMsg(msgId);
                    return;
                }
                if (code == 21)
                {
                    // The parameter is a decimal index string; int.Parse throws on non-numeric
                    // text and the array lookup throws outside 0 to 11.
                    lbl_constName.text = constellationes[int.Parse((string)param)];
                    this.curConstName = (string)param;
                }
                if (code == 22)
                {
                    LoveMode.ZoneSex sex = (LoveMode.ZoneSex)param;
                    if (sex == LoveMode.ZoneSex.Female)
                    {
                        this.togFemale.value = true;
                    }
                    else if (sex == LoveMode.ZoneSex.Male)
                    {
                        this.togMale.value = true;
                    }
                }
            }

            if (sender == RoleMode.Instance && code == RoleMode.Instance.Update_AVATAR_UPLOAD)
            {
                UpdateAvatar();
            }
        }

        /// <summary>
        /// Only the second of the two replies gets here with both flags set; it reveals the view,
        /// applies the avatar and closes the waiting view.
        /// </summary>
        void setVisible()
        {
            if (isMsgGet && isInfoGet)
            {
                gameObject.SetActive(true);
                UpdateAvatar();
                WaitingView.Instance.CloseView();
            }
        }

        /// <summary>
        /// Hides every item with the deleted id and counts the items still active. Fewer than 4
        /// visible rows also resets the scroll position, and 0 shows the empty-board hint.
        /// </summary>
        void delMsg(uint msgId)
        {
            byte activeCount = 0;
            foreach (var item in listMsgItems)
            {
                if (item.id == msgId)
                {
                    item.SetActive(false);
                }
                if (item.GetActive())
                {
                    activeCount++;
                }
            }
            gridMsg.Reposition();
            // 园区会出现留言位置不正确的情况
            if (activeCount < 4)
                svMsg.ResetPosition();
            goNoMsg.SetActive(activeCount <= 0);
        }

        void updatePopularity(uint value)
        {
            labelPopularity.text = value.ToString();
        }

        void updateGift(uint value)
        {
            labelGift.text = value.ToString();
        }

        /// <summary>
        /// On the viewer's own zone an empty signature leaves the input as it is; on another
        /// player's zone the value is always written, even when empty.
        /// </summary>
        void updateSign(string value)
        {
            if (!string.IsNullOrEmpty(value) || roleId != MeVo.instance.Id)
            {
                inputSign.value = value;
            }
        }

        void onSign()
        {
            LoveControl.Instance.Sign(inputSign.value);
        }

        /// <summary>
        /// The sprite suffix is vip / 5 + 1 with integer division; for example, VIP 7 gives suffix
        /// 2.
        /// </summary>
        void UpdateVipSpriteByVIPLevel()
        {
            NGUITools.FindChild(spVip.gameObject, "btn_vip/dbackgroun").GetComponent<UISprite>().spriteName = "VIP_background" + (MeVo.instance.vip / 5 + 1);
            NGUITools.FindChild(spVip.gameObject, "btn_vip/hightlight").GetComponent<UISprite>().spriteName = "VIP_hightlight" + (MeVo.instance.vip / 5 + 1);
        }

        /// <summary>
        /// Caches the message for UpdateAvatar, fills the constellation label (placeholder word
        /// when none), sets the sex label and toggle, and records curSex for the close-time
        /// comparison. The signature, button set and avatar are then refreshed.
        /// </summary>
        void updateInfo(ZoneInfoMsg_76_1 msg)
        {
            zoneInfoMsg = msg;

            LoveMode.ZoneSex sex = (LoveMode.ZoneSex)msg.sex;
            lbl_constName.text = string.IsNullOrEmpty(curConstName) ? LanguageManager.GetWord("PersonalZoneView_2300") : constellationes[int.Parse(curConstName)];
            if (sex == LoveMode.ZoneSex.Male)
            {
                labelSex.text = LanguageManager.GetWord("PersonalZoneView_2400");
                togMale.value = true;
            }
            else if (sex == LoveMode.ZoneSex.Female)
            {
                labelSex.text = LanguageManager.GetWord("PersonalZoneView_2500");
                togFemale.value = true;
            }
            else
            {
                labelSex.text = LanguageManager.GetWord("PersonalZoneView_2600");
            }
            curSex = sex;

            LoveState loveState = (LoveState)this.loveState;
            if (loveState == LoveState.None)
            {
                labelTitleName.text = LanguageManager.GetWord("PersonalZoneView_800");
                labelTitle.text = LanguageManager.GetWord("PersonalZoneView_900");
            }
            else
            {
                labelTitleName.text = LoveMode.Instance.GetLoveCallName(loveState);
            }
            updateSign(msg.note);
            resetWho();
            UpdateAvatar();
        }
        private ZoneInfoMsg_76_1 zoneInfoMsg = null;
        /// <summary>
        /// customIcon values "", "1" and "2" count as no custom photo and keep the 3D avatar; any
        /// other value shows the photo icon and hides RoleAvatar. The return button appears only
        /// for a visitor to a custom-photo zone outside TW_CHECK mode.
        /// </summary>
        private void UpdateAvatar()
        {
            if (zoneInfoMsg == null) return;

            bool isCustomPhoto = false;
            if (zoneInfoMsg.customIcon == string.Empty)
                isCustomPhoto = false;
            else if (zoneInfoMsg.customIcon == "1")
                isCustomPhoto = false;
            else if (zoneInfoMsg.customIcon == "2")
                isCustomPhoto = false;
            else
            {
                isCustomPhoto = true;
            }

            btn_AvatarReturn.SetActive(isCustomPhoto && MeVo.instance.Id != zoneInfoMsg.roleId && !(GameConfig.FuncMode == FUNCTION_MODE.TW_CHECK));
            RoleAvatarGO.SetActive(!isCustomPhoto);
            if (isCustomPhoto)
            {
                
                roleAvatarImg.gameObject.SetActive(true);
                roleAvatarImg.SetInfo(roleId, zoneInfoMsg.job, this.zoneInfoMsg.customIcon,true);
            }
            else
            {
                roleAvatarImg.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Flips the photo's visibility, and shows RoleAvatar only when roleDisplay is not active
        /// in the hierarchy.
        /// </summary>
        void OnAvatarReturnClick(GameObject obj)
        {
            roleAvatarImg.gameObject.SetActive(!roleAvatarImg.gameObject.activeInHierarchy);
            RoleAvatarGO.SetActive(!roleDisplay.activeInHierarchy);
        }

        /// <summary>
        /// A custom avatar needs level 60 or VIP 2; the refusal text is formatted with 2 and 60.
        /// </summary>
        void OnAvatarOptionClick(GameObject obj)
        {
            bool canCustom = MeVo.instance.Level >= 60 || MeVo.instance.vip >= 2;
            if (canCustom == false)
            {
                MessageManager.Show(string.Format(LanguageManager.GetWord("PersonalZoneView_1000"), 2, 60));
                return;
            }

            AvatarSelectView.Instance.OpenView();
        }

        /// <summary>
        /// Disposes the role display and resets the paging and load flags. Emptying listMsgItems
        /// drops the template reference, which Init adds back when the view is built again.
        /// </summary>
        public override void Clear()
        {

            if (role != null)
            {
                role.Dispose();
                role = null;
            }


            isGetMsg = false;
            listMsgItems.Clear();


            LoveMode.Instance.listMsg.Clear();

            updateFrame = 0;

            isInfoGet = false;
            isMsgGet = false;

            base.Clear();
        }

        /// <summary>
        /// Parents the loaded model under roleDisplay at y -80, turned 180 degrees about Y, plays
        /// "show" when an ActionMgr is present, disables the clothing collider and makes the model
        /// the spin target for mouse drags.
        /// </summary>
        void roleLoadCallBack(GameObject go)
        {
            go.transform.parent = roleDisplay.transform;
            go.transform.localPosition = new Vector3(0, -80);
            go.transform.localRotation = Quaternion.AngleAxis(180f, Vector3.up);


            var actionMgr = role.GoCloth.GetComponent<ActionMgr>();
            if (actionMgr != null)
            {
                actionMgr.CheckIsShowCityState(100, 1, false);
                actionMgr.SetImmediately("show");
            }

            role.GoCloth.GetComponent<BoxCollider>().enabled = false;

            swm.target = go.transform;
        }

        /// <summary>
        /// Shows owner controls (signature editing, constellation button, gift add and avatar
        /// options) for the viewer's own zone and visitor controls otherwise, always closing the
        /// input bar; add-friend shows only when the owner is not a friend.
        /// </summary>
        void resetWho()
        {
            bool isSelf = roleId == MeVo.instance.Id;

            inputSign.enabled = isSelf;

            btn_constSelect.SetActive(isSelf);

            goI.SetActive(isSelf);
            goOther.SetActive(!isSelf);
            goMsgInput.SetActive(false);

            btnAddFri.SetActive(FriendMode.Instance.findFriend(roleId) == null);

            btnGiftAdd.SetActive(isSelf);
            btn_AvatarOption.SetActive(isSelf && !(GameConfig.FuncMode == FUNCTION_MODE.TW_CHECK));
            btn_AvatarReturn.SetActive(!isSelf);
        }

        /// <summary>
        /// The first pass hides rows past the message count, clones new rows for extra messages and
        /// refills the rest. The second pass reapplies info, bubble size and emoticons to every row
        /// that has a message, so fresh clones get sized too. The grid is repositioned at the end.
        /// </summary>
        void updateMsg()
        {
            setMode();
            spFaces.Clear();
            isGetMsg = false;
            List<PZoneMessage> list = LoveMode.Instance.listMsg;
            int number = list.Count;
            goNoMsg.SetActive(number <= 0);
            int itemCount = listMsgItems.Count;
            int max = number > itemCount ? number : itemCount;
            for (int i = 0; i < max; i++)
            {
                // i + 1 > number means this existing row has no message left, so it is hidden.
                if (i + 1 > number)
                {
                    listMsgItems[i].SetActive(false);
                }
                else if (i + 1 > itemCount)
                {
                    GameObject go = NGUITools.AddChild(gridMsg.gameObject, listMsgItems[0].GameObject);
                    MsgItem msgItem = new MsgItem();
                    msgItem.GameObject = go;
                    listMsgItems.Add(msgItem);

                    msgItem.SetInfo(list[i]);
                    msgItem.SetActive(true);
                    NGUITools.SetActive(msgItem.ContextSprite1, true);
                    replaceFace(msgItem.LabelContent);
                }
                else
                {
                    listMsgItems[i].SetActive(true);
                    listMsgItems[i].SetInfo(list[i]);
                    NGUITools.SetActive(listMsgItems[i].ContextSprite1, true);
                    // The bubble is the label size plus 32 by 20, shifted right by 40 + (width -
                    // 116) / 2 in integer maths; for example, a label 200 wide gives a bubble 232
                    // wide at x 98.
                    listMsgItems[i].ContextSprite1.SetDimensions(listMsgItems[i].LabelContent.width + 32, listMsgItems[i].LabelContent.height + 20);

                    listMsgItems[i].ContextSprite1.transform.localPosition = new Vector3(40, 0, 0) +
                        new Vector3(((listMsgItems[i].ContextSprite1.width - 116) / 2), 0, 0);

                    replaceFace(listMsgItems[i].LabelContent);
                }
            }

            for (int i = 0; i < listMsgItems.Count; i++)
            {
                if (listMsgItems.Count > 0 && list.Count > 0 && i < list.Count)
                {
                    listMsgItems[i].SetActive(true);
                    listMsgItems[i].SetInfo(list[i]);
                    NGUITools.SetActive(listMsgItems[i].ContextSprite1, true);
                    listMsgItems[i].ContextSprite1.SetDimensions(listMsgItems[i].LabelContent.width + 32, listMsgItems[i].LabelContent.height + 20);

                    listMsgItems[i].ContextSprite1.transform.localPosition = new Vector3(40, 0, 0) +
                        new Vector3(((listMsgItems[i].ContextSprite1.width - 116) / 2), 0, 0);

                    replaceFace(listMsgItems[i].LabelContent);
                }
            }
            gridMsg.Reposition();
        }

        /// <summary>
        /// Closes the picker and sends the constellation only when it differs from
        /// LoveMode.constName and is a non-blank index below 12.
        /// </summary>
        void closeConstellationView(GameObject go)
        {
            openOrCloseConstView = false;
            constView.SetActive(false);
            if (curConstName != LoveMode.Instance.constName)
            {
                if (!string.IsNullOrEmpty(curConstName.Trim()))
                {
                    if (int.Parse(curConstName) < 12)
                    {
                        //星座
                        LoveControl.Instance.SetCity(curConstName);
                    }
                }
            }
        }

        /// <summary>
        /// Reacts only to a toggle turning on; the index comes from that toggle's name, and the
        /// label follows it at once.
        /// </summary>
        void selectConstellation(bool state)
        {
            if (state)
            {
                for (int i = 0; i < constellationes.Length; i++)
                {
                    if (i == int.Parse(UIToggle.current.name))
                    {
                        curConstName = i.ToString();
                        lbl_constName.text = constellationes[i];
                    }
                }
            }
        }

        /// <summary>
        /// Blank or out-of-range names are skipped; otherwise the toggle whose index string matches
        /// is checked.
        /// </summary>
        void updateConsteState(string constName)
        {
            if (!string.IsNullOrEmpty(constName.Trim()) && int.Parse(constName) < 12)
            {
                for (int i = 0; i < constellationes.Length; i++)
                {
                    if (i.ToString() == constName)
                    {
                        consteToges[i].value = true;
                        break;
                    }
                }
            }
        }
        #region face

        /// <summary>
        /// 初始化表情包界面
        /// </summary>
        private void initFaces()
        {
            // Clicking the mask closes the emoticon panel; clicking an emoticon appends "/" plus
            // its object name to the input and closes the panel.
            NGUITools.FindInChild<UIWidgetContainer>(goFace, "mask").onClick = delegate(GameObject p)
            {
                goFace.SetActive(false);
            };

            Transform trans = NGUITools.FindInChild<Transform>(goFace, "bq_package");
            for (int i = 0; i < trans.childCount; i++)
            {
                Transform tf = trans.GetChild(i);
                tf.GetComponent<UISprite>().atlas = AtlasManager.Instance.GetAtlas("ChatAtlas");
                tf.GetComponent<Button>().onClick = delegate(GameObject o)
                {
                    inputMsg.value = inputMsg.value + "/" + o.name;
                    goFace.SetActive(false);
                };
                dicFace[tf.name] = true;
            }
        }

        /// <summary>
        /// Refreshes the home red dot every frame. Every fifth frame each emoticon sprite named
        /// "bqNNN (n)" advances its frame, wrapping to 1 after emotionFrameDic[key]; for example,
        /// "bq001 (3)" becomes "bq001 (4)".
        /// </summary>
        public override void Update()
        {
            NGUITools.SetActive(hhhdHome, LoveMode.Instance.ShowLoveHomeTips);

            updateFrame++;
            if (updateFrame % 5 != 0) return;
            UInt32 frame = 0;
            // 遍历表情队列进行动画帧播放控制
            foreach (var sprite in spFaces)
            {
                string name = sprite.spriteName;
                // The first 5 characters are the animation key, and the character at index 7,
                // after " (", is the frame digit.
                string key = name.Substring(0, 5);
                char ff = name[7];
                frame = UInt32.Parse(ff.ToString());
                frame++;
                if (frame > ChatMode.Instance.emotionFrameDic[key])
                {
                    frame = 1;
                }

                sprite.spriteName = key + " (" + frame + ")";
            }
        }

        /// <summary>
        /// 替换文字中的表情
        /// </summary>
        /// <param name="label"></param>
        private void replaceFace(UILabel label)
        {
            #region 判断是否需要替换表情
            // 处理text 带有颜色标记的字符串
            string processedText = label.processedText;
            // 获取字体缩放比一次求出所有表情的位置
            float fScale = NGUIText.fontScale;
            // faceIds and indexs stay parallel: each id is paired with the position of its '/' in
            // processedText.
            List<string> faceIds = new List<string>();

            List<int> indexs = new List<int>();
            for (int i = 0; i < processedText.Length; i++)
            {
                // 所有表情id前面的前缀均为 / 并且设置表情id为3个字符 所以/之后的第三位小于文本长度时才进行判断
                if (processedText[i] == '/' && i + 3 < processedText.Length)
                {
                    // 这个3代表表情id的长度为3个
                    string faceId = processedText.Substring(i + 1, 3);
                    if (dicFace.ContainsKey(faceId))
                    {
                        faceIds.Add(faceId);
                        indexs.Add(i);
                    }
                }
            }

            // With no emoticons, every label child from index 1 upward is hidden so stale sprites
            // from a reused row do not show.
            if (faceIds.Count == 0)
            {
                for (int i = 1; i < label.transform.childCount; i++)
                {
                    label.transform.GetChild(i).gameObject.SetActive(false);
                }

                return;
            }
            #endregion

            foreach (var faceId in faceIds)
            {
                // Each "/id" becomes seven spaces, leaving room in the text for the sprite drawn
                // over it.
                label.text = label.text.Replace("/" + faceId, "       ");
            }

            var pos = new List<Vector2>();
            // 以宽度插入表情
            foreach (var i in indexs)
            {
                // The x offset is the printed width of the text before the '/' plus twice the font
                // scale; y is forced to 0.
                string before = processedText.Substring(0, i);
                Vector2 size = NGUIText.CalculatePrintedSize(before);
                size.x += (int)(fScale * 2);
                size.y = 0;
                pos.Add(size);
            }

            // Sprite size is 26 units scaled by the current font scale.
            createFaces(label, faceIds, pos, (int)(fScale * 26));
        }

        /// <summary>
        /// 创建表情预设并显示表情
        /// </summary>
        /// <param name="faceIds"></param>
        /// <param name="pos"></param>
        /// <param name="size"></param>
        private void createFaces(UILabel label, List<string> faceIds, List<Vector2> pos, int size)
        {
            // The "face" child is the clone template and is created when missing. Children from
            // index 1 upward are used as emoticon slots, reused when present and cloned when not.
            Transform trans = label.transform;
            GameObject prefab = NGUITools.FindChild(label.gameObject, "face");
            if (prefab == null)
            {
                prefab = new GameObject("face", typeof(UISprite));
                prefab.transform.parent = trans;
                prefab.transform.localScale = Vector3.one;
            }
            UISprite sprite = prefab.GetComponent<UISprite>();
            sprite.depth = label.depth + 1;
            sprite.atlas = AtlasManager.Instance.GetAtlas("ChatAtlas");
            // 强制设置sprite大小
            ResetSpriteSize(sprite, size);

            int iconCount = faceIds.Count;
            int labelCount = trans.childCount;
            // count is the larger of icon and child counts, plus one when the icons set it or both
            // are equal, because the loop starts at 1. For example, 2 icons and 1 child give 3, so
            // slots 1 and 2 are both cloned.
            int count = iconCount > labelCount ? iconCount : labelCount;
            if (count == iconCount || iconCount == labelCount) count++;


            for (int i = 1; i < count; i++)
            {
                // Slots beyond the icon count are hidden.
                if (i > iconCount && i < trans.childCount)
                {
                    trans.GetChild(i).gameObject.SetActive(false);
                }

                if (i + 1 > labelCount)   // 大于以前表情数
                {
                    if (i <= faceIds.Count)
                    {
                        GameObject go = NGUITools.AddChild(label.gameObject, prefab);
                        setFace(go, pos[i - 1], faceIds[i - 1]);
                    }
                }
                else if (i <= faceIds.Count)
                {
                    setFace(trans.GetChild(i).gameObject, pos[i - 1], faceIds[i - 1]);
                }
            }
        }

        /// <summary>
        /// Every placed emoticon starts at frame 1 and is registered in spFaces for Update to
        /// animate.
        /// </summary>
        private void setFace(GameObject go, Vector2 pos, string faceId)
        {
            go.SetActive(true);
            go.transform.localPosition = pos;
            UISprite sprite = go.GetComponent<UISprite>();
            sprite.spriteName = "bq" + faceId + " (1)";
            spFaces.Add(sprite);
        }

        /// <summary>
        /// 强制设置Sprite大小
        /// </summary>
        /// <param name="sprite"></param>
        /// <param name="size"></param>
        private void ResetSpriteSize(UISprite sprite, int size)
        {
            // Sizes from the atlas entry of the template's current sprite name and does nothing
            // when that entry is missing. Wide sprites get a fixed height with the width following
            // the aspect ratio; others get a fixed width, both with a left pivot.
            UISpriteData data = sprite.atlas.GetSprite(sprite.spriteName);

            if (data != null)
            {
                if (data.width > data.height)
                {
                    sprite.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnHeight;
                    sprite.pivot = UIWidget.Pivot.Left;
                    sprite.height = size;
                }
                else
                {
                    sprite.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnWidth;
                    sprite.pivot = UIWidget.Pivot.Left;
                    sprite.width = size;
                }
            }
        }
        #endregion
        #endregion
    }
}
