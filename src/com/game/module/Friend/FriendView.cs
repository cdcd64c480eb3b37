/*
 * Drives the social window. A tab bar switches among a friend section, a revenge view and a black
 * view, and inside the friend section three toggles pick the friend list, a request-and-stranger
 * list with a nearby-player panel, or a recent-contact list. Rows are pooled GameObjects cloned
 * from hidden templates, reused by index and hidden rather than destroyed. Picking a row builds
 * curTalkVo, which the right-hand panel reads for the contact's header and private-chat history.
 * FriendMode, PrivateChatMode and ChatMode raise dataUpdated codes that DataUpdated and UpdateMsg
 * turn into list rebuilds, message appends or the per-player popup. HandleAfterOpenView picks the
 * starting toggle from mode flags, HandleBeforeCloseView resets those flags, and Update reveals
 * the remaining friend rows a few at a time once the list is dragged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Com.Game.Module.Chat;
using Com.Game.Module.Guild;
using Com.Game.Module.Manager;
using Com.Game.Module.Waiting;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.Public.Rules;
using com.game.Public.UICommon;
using com.game.module.main;
using com.game.module.RoleReborn;
using Com.Game.Module.Role;
using com.game.module.SystemData;
using com.game.module.Team;
using Assets.Scripts.com.game.module.Flower;
using com.game.module.marry;
using com.game.manager;
using com.game.module.test;
using com.game.sound;
using com.game.utils;
using com.net;
using com.elrinia.bases.display.character;
using Proto;
using PCustomDataType;
using Assets.Scripts.com.game.module.Friend;
using com.game.module.Community;
using com.game.vo;
using UnityEngine;
using com.game.consts;
using com.game.module.effect;

namespace Com.Game.Module.Friend
{
    class FriendView : ChatTopPanelView<FriendView>
    {
        /// <summary>
        /// Height kept for one time-stamp row in the chat panel. ShowMsgs moves nextPosY down by
        /// this amount and adds it to magTotalHeight each time it inserts a time label.
        /// </summary>
        private const int MSG_HEIGTH = 20;
        /// <summary>
        /// Pool of rows under friendGrid, used for friend, stranger and search entries.
        /// VisibleFriendItem reuses the row at a given index and clones a new one only when the
        /// index is past the end. clearFriendList hides every row but never removes one, so the
        /// pool keeps the largest size it has reached.
        /// </summary>
        private List<GameObject> friendGoList = null;
        /// <summary>
        /// Rows for incoming friend requests under AddFriendGrid. Unlike the other pools these are
        /// always cloned fresh. FriendMode.AddFriendRoldId stops a second row for the same role,
        /// and onClearAddFriendList and onAddAllClick hide and empty the list.
        /// </summary>
        private List<GameObject> AddFriendList = null;
        /// <summary>
        /// Rows for nearby players built by UpdateRockFriendList. FriendMode.RamdomFriendId holds
        /// the role ids that already have a row, so a repeated nearby result does not clone a
        /// duplicate.
        /// </summary>
        public List<GameObject> RamdomFriendList = null;
        /// <summary>
        /// Pool of rows for the recent-contact toggle. It shares friendGrid with friendGoList, so
        /// each list hides the other's rows (CloseReFriend, ReGameHelper) before showing its own.
        /// </summary>
        private List<GameObject> ReFriendList;
        public List<GameObject> msgList = new List<GameObject>();
        private GameObject friendGridTemplete;
        /// <summary>
        /// One highlight object. setSelectUI reparents it onto whichever row is selected, in any
        /// grid.
        /// </summary>
        private GameObject selectGo;
        private GameObject addFriendTemplete;
        private GameObject randomFriendTemplete;
        private UIScrollView friendScrollView = null;
        private UIGrid friendGrid;
        private UIGrid AddFriendGrid;
        private UIGrid RamdomFriendGrid;

        private UIToggle togMyFriend;
        private UIToggle togStranger;
        private UIToggle togRe;

        private UIInput iptSearch;
        private UILabel txtNone;
        private Button btnSearch;
        private Button btnBack;

        private GameObject friendTips;
        private GameObject strangerTips;

        private GameObject noneGo;

        private GameObject leftGo;
        private GameObject leftGo2;

        //Right
        private UIPanel MsgPannel;
        private GameObject rightGo;
        private GameObject rightGo2;

        private GameObject msgTemplateLeft;
        private GameObject msgTemplateRight;
        private GameObject timeTemplate;
        private UIScrollView chatScrollView = null;

        private UISprite headIcon;
        private UILabel txtLv;
        private UILabel txtName;
        private UILabel txtIntimate;

        private Button btnFriendAdd;
        private Button btnFriendDelete;
        private Button btn_personalZone;
        private Button btnHead;
        private Button btnIntimate;
        private Button btnSendFlower;

        private UIPanel FriendTipsPanel;

        private Button btn_send;

        private Button btn_ClearAll;
        private Button btn_Rock;
        private Button btn_AddAll;
        private Button btn_biaoqing;
        private Button btn_sound;
        private Button btn_keyboard;
        private Button btn_record;

        public UIInput msgInput;

        /// <summary>
        /// Target picked by onbtnSendFlower: curTalkVo's role when a contact is selected, otherwise
        /// NowID.
        /// </summary>
        private UInt64 roleId;

        private RevengeView revengeView = null;
        private BlackView blackView = null;


        private GameObject rightNoReborn;
        private GameObject rightReborn;

        private UIToggle friendTog;
        private UIToggle revengeTog;
        private UIToggle togBlack;

        private GameObject friendGo;


        //世聊弹窗相关
        private GameObject tanchuang;
        private Button btn_gn_xxzl;
        private Button btn_block;
        private Button btn_report;
        private Button btn_ZoneOther;
        private Button btn_gn_close;
        private Button btn_team;
        private Button btn_guild;
        private UILabel btn_team_label;
        private UILabel btn_guild_label;

        /// <summary>
        /// True while the left list shows search results instead of the toggle's own data. It is
        /// set through setIsSearching, which FriendMode code 6 calls with true. It also changes the
        /// description text the row builders write.
        /// </summary>
        private bool isSearching;
        /// <summary>
        /// Set by BaseOpenNewFriendView so the next HandleAfterOpenView starts on the stranger
        /// toggle. That method clears it again.
        /// </summary>
        private bool isNewFriendView = false;

        /// <summary>
        /// These two flags record whether the team and guild buttons in the popup are visible.
        /// UpdateMsg reads them to stack the popup's buttons.
        /// </summary>
        private bool isGuildBtnOpen = true;
        private bool isTeamBtnOpen = true;

        /// <summary>
        /// Player whose row head was last tapped. The popup actions (info, block, report, zone,
        /// team, guild) all target this value. curTalkVo is a different value: the contact whose
        /// chat is open on the right.
        /// </summary>
        private TalkVo CurTalkVoNew = new TalkVo();
        /// <summary>
        /// Role id of the last clicked row. The zone, delete and flower actions use it as a
        /// fallback when no TalkVo is available.
        /// </summary>
        private UInt64 NowID;
        /// <summary>
        /// Server timestamp before which a new search is refused. onBtnSearchClick moves it three
        /// seconds past each search it sends.
        /// </summary>
        private int timeTemp;
        private TalkVo curTalkVo;
        /// <summary>
        /// Horizontal slot for chat bubbles. Others' messages sit at this x and the player's own at
        /// its negative, so -196 and +196.
        /// </summary>
        private float nextPosX = -196f;
        /// <summary>
        /// Layout state for the chat panel. nextPosY is where the next row goes, reset to startPosY
        /// on a full redraw. magTotalHeight adds up all row heights, msgIndex counts records laid
        /// out, and lastTime is the time of the last time-stamp row.
        /// </summary>
        private float nextPosY;
        private float startPosY = 140f;
        private float magTotalHeight;
        private int msgIndex;
        private int lastTime;
        private float resetTime;

        public override string url
        {
            get { return "UI/Friend/FriendView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        public override bool isDestroy
        {
            get { return false; }
        }

        public override bool isFastestAssetBundleLoad
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Builds the two sub-views and finds every widget. It hides all templates and side panels
        /// so only clones and the active section show, then binds each button. The row templates
        /// get their atlas here so every clone inherits it.
        /// </summary>
        protected override void Init()
        {
            revengeView = new RevengeView();
            revengeView.buildView(FindChild("revenge"));
            blackView = new BlackView();
            blackView.buildView(FindChild("black"));
            friendTog = FindInChild<UIToggle>("toggles/ckb_friend");
            revengeTog = FindInChild<UIToggle>("toggles/ckb_revenge");
            togBlack = FindInChild<UIToggle>("toggles/ckb_black");
            // All three tab toggles share one handler. It tells them apart through
            // UIToggle.current and ignores the switched-off events.
            friendTog.onStateChange = revengeTog.onStateChange = togBlack.onStateChange = OnToggleSelected;


            friendGo = FindChild("friend");

            InitTopPanel();
            FindInChild<Button>("btn_close").onClick = (p) =>
            {
                CloseView();
            };

            friendGoList = new List<GameObject>();
            AddFriendList = new List<GameObject>();
            RamdomFriendList = new List<GameObject>();
            ReFriendList = new List<GameObject>();
            selectGo = FindChild("friend/left/select");
            selectGo.SetActive(false);
            friendGridTemplete = FindChild("friend/left/ScrollView/Grid/1");
            friendGridTemplete.SetActive(false);
            addFriendTemplete = FindChild("friend/left2/ScrollView/Grid/1");
            addFriendTemplete.SetActive(false);
            randomFriendTemplete = FindChild("friend/right2/ScrollView/Grid/1");
            randomFriendTemplete.SetActive(false);

            // Setting the atlas on the templates once means every row later cloned from them
            // already uses CommonIcon.
            NGUITools.FindInChild<UISprite>(friendGridTemplete, "head/icon").atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            NGUITools.FindInChild<UISprite>(addFriendTemplete, "head/icon").atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            NGUITools.FindInChild<UISprite>(randomFriendTemplete, "head/icon").atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            
            friendScrollView = FindInChild<UIScrollView>("friend/left/ScrollView");
            // Any drag on the friend list arms beginInit. Update then switches on the friend rows
            // that updateFriendList left hidden beyond the first six.
            friendScrollView.onDragProcess = delegate (Vector3 delta) {
                beginInit = true;
            };
            RamdomFriendGrid = FindInChild<UIGrid>("friend/right2/ScrollView/Grid");
            AddFriendGrid = FindInChild<UIGrid>("friend/left2/ScrollView/Grid");
            friendGrid = FindInChild<UIGrid>("friend/left/ScrollView/Grid");
            togMyFriend = FindInChild<UIToggle>("friend/btn_my_friend");
            togStranger = FindInChild<UIToggle>("friend/btn_stranger");
            togRe = FindInChild<UIToggle>("friend/btn_my_Re");
            // The three inner toggles share onFriendTogChange, which returns early for the toggle
            // that is switching off.
            togMyFriend.onStateChange = onFriendTogChange;
            togStranger.onStateChange = onFriendTogChange;
            togRe.onStateChange = onFriendTogChange;

            btn_ClearAll = FindInChild<Button>("friend/left2/btn_ClearAll");
            btn_ClearAll.onClick = onClearAddFriendList;
            btn_Rock = FindInChild<Button>("friend/right2/btn_Rock");
            btn_Rock.onClick = onRockClick;
            btn_AddAll = FindInChild<Button>("friend/right2/btn_AllAdd");
            btn_AddAll.onClick = onAddAllClick;

            iptSearch = FindInChild<UIInput>("friend/right2/txt_found");

            // Search text is capped at 7 characters here. onBtnSearchClick also rejects fewer than
            // 2.
            iptSearch.characterLimit = 7;

            iptSearch.defaultText = LanguageManager.GetWord("PrivateChatView_100");

            // Runs on every edit of the search box. An empty label takes the list out of search
            // mode.
            iptSearch.onChange.Add(new EventDelegate(LimitSpecialChar));
            btnSearch = FindInChild<Button>("friend/right2/btn_search");
            btnSearch.onClick = onBtnSearchClick;
            btnBack = FindInChild<Button>("friend/right2/btn_back");
            btnBack.onClick = onBtnBackClick;

            // The hhhd children of the friend and stranger toggles start hidden. Update shows them
            // each frame from PrivateChatMode.haveUnReadFriendMsg and FriendMode.GetNewFriend.
            friendTips = NGUITools.FindChild(togMyFriend.gameObject, "hhhd");
            friendTips.SetActive(false);
            strangerTips = NGUITools.FindChild(togStranger.gameObject, "hhhd");
            strangerTips.SetActive(false);

            noneGo = FindChild("friend/left/none");
            noneGo.SetActive(false);
            txtNone = FindInChild<UILabel>("friend/left/none/label");

            rightGo = FindChild("friend/right");
            rightGo.SetActive(false);

            rightGo2 = FindChild("friend/right2");
            rightGo2.SetActive(false);

            leftGo = FindChild("friend/left");
            leftGo2 = FindChild("friend/left2");

            leftGo2.SetActive(false);

            FriendTipsPanel = FindInChild<UIPanel>("friend/right/FriendTipsPanel");
            NGUITools.SetActive(FriendTipsPanel, false);

            // The accept and refuse buttons in the tips panel answer the request from the current
            // contact, curTalkVo.
            NGUITools.FindInChild<Button>(FriendTipsPanel.gameObject, "btn_accept").onClick = onBtnFriendAccept;
            NGUITools.FindInChild<Button>(FriendTipsPanel.gameObject, "btn_refuse").onClick = onBtnFriendRefuse;

            MsgPannel = FindInChild<UIPanel>("friend/right/TXT");
            // MsgPannel and chatScrollView are found at the same path. ShowMsgs destroys and
            // shifts the children of the first and adds new children under the second, so both
            // work on one container.
            chatScrollView = FindInChild<UIScrollView>("friend/right/TXT");
            rightNoReborn = FindChild("friend/right/head/noReborn");
            rightReborn = FindChild("friend/right/head/reborn");

            headIcon = FindInChild<UISprite>("friend/right/head/icon");

            txtName = FindInChild<UILabel>("friend/right/name");
            txtLv = FindInChild<UILabel>("friend/right/head/noReborn/lv");
            txtIntimate = FindInChild<UILabel>("friend/right/intimate");

            btnIntimate = FindInChild<Button>("friend/right/btnIntimate");
            btn_personalZone = FindInChild<Button>("friend/right/btn_personalZone");
            btnFriendDelete = FindInChild<Button>("friend/right/btn_friend_delete");
            btnSendFlower = FindInChild<Button>("friend/right/btn_sendFlower");
            btnFriendAdd = FindInChild<Button>("friend/right/btn_friend_add");

            btnIntimate.onClick = delegate (GameObject go1) 
            {
                RulesView.instance.ShowWindow(LanguageManager.GetWord("PrivateChatView_200"), 113, null);
            };
            
            btnHead = FindInChild<Button>("friend/right/head");
            btn_personalZone.onClick = onbtn_personalZoneClick;
            btnFriendDelete.onClick = onBtnFriendDeleteClick;
            btnSendFlower.onClick = onbtnSendFlower;

            btnFriendAdd.onClick = onBtnFriendAddClick;
            btnHead.onClick = onBtnHeadClick;
            btn_send = FindInChild<Button>("friend/right/bottom/btn_send");
            btn_send.onClick = SendMsgOnClick;
            btn_biaoqing = FindInChild<Button>("friend/right/bottom/btn_biaoqing");
            btn_biaoqing.onClick = EmotionFuncOnClick;

            msgInput = FindInChild<UIInput>("friend/right/bottom/inp_msg");
            // Chat input is capped at 30 characters. EmotionOnClick checks this same limit before
            // it appends an emotion code.
            msgInput.characterLimit = 30;
            FindInChild<Button>("friend/right/bottom/inp_msg/btn_reply").onClick = BtnQuickReplyOnClick;

            btn_sound = FindInChild<Button>("friend/right/bottom/btn_sound");
            // Press and drag on the sound button go to ChatView's recorder with the private-chat
            // type. Recording state lives in ChatView, not here.
            btn_sound.onPress = delegate (GameObject obj, bool state)
            {
                Singleton<ChatView>.Instance.RecordOnPress(obj, state, soundBeginView, soundBeginLabel, ChatType.SiLiao);
            };
            btn_sound.onDrag = delegate (GameObject obj, Vector2 dis)
            {
                Singleton<ChatView>.Instance.RecordOnDrag(obj, dis, soundBeginLabel);
            };

            btn_keyboard = FindInChild<Button>("friend/right/bottom/btn_keyboard");
            btn_record = FindInChild<Button>("friend/right/bottom/btn_sound_press");
            // The keyboard and hold-to-record buttons start hidden. The keyboard click shows the
            // text input and sound button again and hides both of them.
            btn_record.gameObject.SetActive(false);
            btn_keyboard.gameObject.SetActive(false);

            btn_keyboard.onClick = delegate (GameObject go)
            {
                msgInput.gameObject.SetActive(true);
                btn_sound.gameObject.SetActive(true);
                btn_keyboard.gameObject.SetActive(false);
                btn_record.gameObject.SetActive(false);
            };

            //left
            msgTemplateLeft = FindChild("friend/right/zy");
            //right
            msgTemplateRight = FindChild("friend/right/zy2");
            timeTemplate = FindChild("friend/right/time");

            msgTemplateLeft.SetActive(false);
            msgTemplateRight.SetActive(false);
            timeTemplate.SetActive(false);

            // Both bubble templates use CommonIcon. HandleAfterOpenView puts the player's own head
            // on the right template, and showRightViewRoleInfo puts the contact's head on the left
            // one.
            UISprite spr2 = NGUITools.FindInChild<UISprite>(msgTemplateRight, "head/icon");
            UIAtlas atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            NGUITools.FindInChild<UISprite>(msgTemplateLeft, "head/icon").atlas = atlas;
            spr2.atlas = atlas;

            #region 世聊弹窗
            // Popup of per-player actions. It opens after a row's head is tapped and UpdateMsg
            // receives that player's team and guild data.
            tanchuang = FindChild("friend/left/TopPanel/tanchuang");

            btn_gn_xxzl = FindInChild<Button>("friend/left/TopPanel/tanchuang/btn_xiangxi");
            btn_gn_xxzl.onClick = XXZLOnClick;

            btn_block = FindInChild<Button>("friend/left/TopPanel/tanchuang/btn_pingbi");
            btn_block.onClick = BlockOnClick;

            btn_report = FindInChild<Button>("friend/left/TopPanel/tanchuang/btn_jubao");
            btn_report.onClick = ReportOnClick;

            btn_ZoneOther = FindInChild<Button>("friend/left/TopPanel/tanchuang/btn_Zone");
            btn_ZoneOther.onClick = btn_ZoneOtherOnClick;

            btn_gn_close = FindInChild<Button>("friend/left/TopPanel/tanchuang/btn_close");
            btn_gn_close.onClick = GnCloseOnClick;

            //组队
            btn_team = FindInChild<Button>("friend/left/TopPanel/tanchuang/btn_Team");
            btn_team_label = FindInChild<UILabel>("friend/left/TopPanel/tanchuang/btn_Team/label");
            btn_team.onClick = onTeamClick;
            // The team and guild buttons stay disabled until UpdateMsg has the other player's data
            // and enables and labels them.
            btn_team.enabled = false;

            //工会
            btn_guild = FindInChild<Button>("friend/left/TopPanel/tanchuang/btn_Guild");
            btn_guild_label = FindInChild<UILabel>("friend/left/TopPanel/tanchuang/btn_Guild/label");
            btn_guild.onClick = onGuildClick;
            btn_guild.enabled = false;
            // The help view, unless it has loaded its own window, is bound to a child node of this
            // view and closed at once, so it starts hidden here; its own window it keeps.
            if (Singleton<GameHelpView>.Instance.gameObject == null)
            {
                Singleton<GameHelpView>.Instance.gameObject = FindChild("GameHelpView");
                Singleton<GameHelpView>.Instance.CloseView();
            }
            #endregion
        }

        #region 点击tips弹窗处理
        /// <summary>
        /// Hides the popup. onFriendTogChange calls it with null on every tab switch.
        /// </summary>
        void GnCloseOnClick(GameObject go)
        {
            tanchuang.SetActive(false);
        }

        void XXZLOnClick(GameObject go)
        {
            Singleton<OtherInfoView>.Instance.OpenView(CurTalkVoNew.roleId);
            tanchuang.SetActive(false);
        }

        /// <summary>
        /// Asks for confirmation before it sends the block request. The popup is hidden at once,
        /// whatever the answer.
        /// </summary>
        void BlockOnClick(GameObject go)
        {
            string value = string.Format(LanguageManager.GetWord("ChatView_5600"), CurTalkVoNew.name);
            ConfirmMgr.Instance.ShowOkCancelAlert(value, ConfirmType.OK_CANCEL, delegate
            {
                Singleton<ChatMode>.Instance.SendBlockPlayer(CurTalkVoNew.roleId, CurTalkVoNew.name, true);
            });
            tanchuang.SetActive(false);
        }

        /// <summary>
        /// Asks to unblock the player whose head was tapped, then hides the popup.
        /// </summary>
        void RemoveBlockClick(GameObject go)
        {
            RemoveBlock(CurTalkVoNew.roleId);
            tanchuang.SetActive(false);
        }

        /// <summary>
        /// Shows a confirmation and sends the unblock request only on OK, for any role id the
        /// caller passes.
        /// </summary>
        public void RemoveBlock(UInt64 roleId)
        {
            string value = LanguageManager.GetWord("ChatView_5700");
            ConfirmMgr.Instance.ShowOkCancelAlert(value, ConfirmType.OK_CANCEL, delegate
            {
                Singleton<ChatMode>.Instance.SendRemoveBlockPlayer(roleId, true);
            });
        }

        /// <summary>
        /// Unlike BlockOnClick, this leaves the popup open until the OK or Cancel callback hides
        /// it.
        /// </summary>
        void ReportOnClick(GameObject go)
        {
            if (CurTalkVoNew == null)
                return;
            string value = string.Format(LanguageManager.GetWord("ChatView_5800"), CurTalkVoNew.name);
            ConfirmMgr.Instance.ShowCommonAlert(value, ConfirmType.OK_CANCEL, delegate
            {
                Singleton<ChatMode>.Instance.SendReportPlayer(CurTalkVoNew.roleId, CurTalkVoNew.name);
                tanchuang.SetActive(false);
            }, LanguageManager.GetWord("ConfirmView.Ok"), delegate
            {
                tanchuang.SetActive(false);
            }, LanguageManager.GetWord("ConfirmView.Cancel"));
        }

        /// <summary>
        /// Opens the community zone for the tapped player, or for NowID when CurTalkVoNew is null.
        /// A zero id does nothing, and a successful open closes this window.
        /// </summary>
        void btn_ZoneOtherOnClick(GameObject go)
        {
            UInt64 userId = 0;
            if (CurTalkVoNew == null)
            {
                userId = NowID;
            }
            else
            {
                userId = CurTalkVoNew.roleId;
            }
            if (userId > 0)
            {
                Singleton<CommunityView>.Instance.OpenView(userId,false);
                if (Singleton<FriendView>.Instance.IsOpened)
                {
                    Singleton<FriendView>.Instance.CloseView();
                }
            }
        }
        #endregion


        #region 队伍/工会下标(最后一个item下面的那个)相关
        /// <summary>
        /// Marks TeamMode to invite after creating. Only when the player has no team does it open
        /// TeamView and ask TeamControl to create one with the fixed id 94001.
        /// </summary>
        void createAndInvite()
        {
            Singleton<TeamMode>.Instance.isCreateAndInvite = true;
            if (Singleton<TeamMode>.Instance.MyTeamInfo == null)
            {
                Singleton<TeamView>.Instance.OpenView(0, false);
                Singleton<TeamControl>.Instance.CreateTeam(94001);
            }
        }
        /// <summary>
        /// Picks the action from two facts. Player without a team and other player in one: apply to
        /// join it. Neither in a team: confirm, then createAndInvite. Player in a team: invite the
        /// tapped player. UpdateMsg hides this button when both are in teams.
        /// </summary>
        void onTeamClick(GameObject go)
        {
            if (Singleton<TeamMode>.Instance.MyTeamInfo == null && Singleton<ChatMode>.Instance.otherTeamId != 0)
            {
                Singleton<TeamControl>.Instance.ApplyTeam(Singleton<ChatMode>.Instance.otherTeamId);
            }
            else if (Singleton<TeamMode>.Instance.MyTeamInfo == null && Singleton<ChatMode>.Instance.otherTeamId == 0)
            {
                string teamName = string.Format("[5e4641]{0}[-]", LanguageManager.GetWord("TeamCopyView_10000"));
                ConfirmMgr.Instance.ShowCommonAlertAndClose(teamName, string.Empty, createAndInvite, "确定", null, "取消", null);
            }
            else
            {
                if (CurTalkVoNew == null)
                    return;
                Singleton<TeamControl>.Instance.Invite((int)COM_TEAMINVITE_TYPE.COM_TEAMINVITE_SELFROLEID, CurTalkVoNew.roleId);
            }
            tanchuang.SetActive(false);
        }

        /// <summary>
        /// Joins the other player's guild when they have one, otherwise invites them. UpdateMsg
        /// shows the button only when exactly one of the two is in a guild.
        /// </summary>
        void onGuildClick(GameObject go)
        {
            if (Singleton<ChatMode>.Instance.otherGuildId != 0)
            {
                Singleton<GuildMode>.Instance.JoinGuild(Singleton<ChatMode>.Instance.otherGuildId);
            }
            else
            {
                Singleton<GuildMode>.Instance.InviteGuild(CurTalkVoNew.roleId);
            }
            tanchuang.SetActive(false);
        }
        #endregion

        /// <summary>
        /// Switches among the friend section, the black view and the revenge view and sets the
        /// title text. Only the friend branch rebuilds lists. The other two hide the help view,
        /// which lives inside this window.
        /// </summary>
        void OnToggleSelected(bool state)
        {
            if (!state) return;
            if (UIToggle.current == friendTog)
            {
                friendGo.SetActive(true);
                revengeView.Hide();
                blackView.Hide();
                this.FindInChild<UILabel>("title/label").text = LanguageManager.GetWord("FriendView_100");
                // Called directly here, UIToggle.current is friendTog. So with togRe on,
                // onFriendTogChange takes its last branch and rebuilds through updateFriendList,
                // which checks togRe.value itself. The recent selection is made just below.
                onFriendTogChange(true);
                if (togMyFriend.value)
                {
                    autoSelectFirstOne();
                }
                else if (togRe.value)
                {
                    AutoSelectReOne();
                }
                
            }
            else if (UIToggle.current == togBlack)
            {
                friendGo.SetActive(false);
                revengeView.Hide();
                blackView.Show();
                this.FindInChild<UILabel>("title/label").text = LanguageManager.GetWord("FriendView_200");
                if (Singleton<GameHelpView>.Instance.gameObject != null)
                    Singleton<GameHelpView>.Instance.gameObject.SetActive(false);
                return;
            }
            else
            {
                revengeView.Show();
                friendGo.SetActive(false);
                blackView.Hide();
                this.FindInChild<UILabel>("title/label").text = LanguageManager.GetWord("FriendView_300");
                if (Singleton<GameHelpView>.Instance.gameObject != null)
                    Singleton<GameHelpView>.Instance.gameObject.SetActive(false);
                return;
            }
        }

        /// <summary>
        /// Fills the quick-reply list from the ChatView.QuickReply language key, then toggles its
        /// visibility.
        /// </summary>
        void BtnQuickReplyOnClick(GameObject go)
        {
            initQuickReplyLang("ChatView.QuickReply");
            quickReplyView.SetActive(!quickReplyView.activeSelf);
        }

        /// <summary>
        /// Hides ChatView's GN panel before it toggles the emotion picker.
        /// </summary>
        void EmotionFuncOnClick(GameObject go)
        {
            Singleton<Com.Game.Module.Chat.ChatView>.Instance.setGNViewVisible(false);
            emotionPkgView.SetActive(!emotionPkgView.activeSelf);
        }

        /// <summary>
        /// Opens the zone of the contact shown on the right. It does nothing without a selection or
        /// with a zero id, and closes this window once the zone opens.
        /// </summary>
        void onbtn_personalZoneClick(GameObject go)
        {
            if (curTalkVo == null)
                return;
            UInt64 userId = curTalkVo.roleId;
            if (userId > 0)
            {
                Singleton<CommunityView>.Instance.OpenView(userId,false);
                if (Singleton<FriendView>.Instance.IsOpened)
                {
                    Singleton<FriendView>.Instance.CloseView();
                }
            }
        }

        // 对外接口,打开界面开放常规view
        public override void OpenView()
        {
            base.OpenView();
        }

        /// <summary>
        ///  软引导打开陌生界面
        /// </summary>
        public void BaseOpenNewFriendView()
        {
            // The flag is read and cleared by HandleAfterOpenView, which then starts on the
            // stranger toggle.
            isNewFriendView = true;
            base.OpenView();
        }

        /// <summary>
        /// Opens the window on a private chat with the player in the request. dataType 3 contacts
        /// go into the stranger list. They also go into the recent list, either when not already a
        /// friend or always while GuildMode.isGuideToChat is set. curTalkVo is stored so
        /// HandleAfterOpenView can choose the toggle, and ChatView is pointed at this player.
        /// </summary>
        public void OpenView(ChatBasicInfoReqMsg_10_10 data)
        {
            TalkVo talkVo = new TalkVo(data);
            Singleton<PrivateChatMode>.Instance.PrivChatOpenViewRoleId = talkVo.roleId;
            if (talkVo.dataType == 3)
            {
                Singleton<PrivateChatMode>.Instance.AddStranger(talkVo);
            }

            if (!Singleton<GuildMode>.Instance.isGuideToChat)
            {
                if (Singleton<FriendMode>.Instance.findFriend(data.roleId) == null && talkVo.dataType == 3)
                {
                    Singleton<PrivateChatMode>.Instance.AddRe(talkVo);
                }

            }
            else
            {
                if (talkVo.dataType == 3)
                    Singleton<PrivateChatMode>.Instance.AddRe(talkVo);
            }

            curTalkVo = talkVo;
            Singleton<ChatView>.Instance.SetPrivateChatObject(data.roleName, data.roleId);
            // When the window is already open only the data and chat target change here. The lists
            // pick up the new contact through the mode update events.
            if (IsOpened == false)
            {
                base.OpenView();
            }
        }

        /// <summary>
        /// Runs on each open. It forces the friend tab on, sets the player's own head on the right
        /// bubble template, clears the new-friend bubble and search mode, requests recent contacts
        /// and refreshes the unread state. It then picks the inner toggle, first from curTalkVo and
        /// otherwise from mode flags.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            friendTog.value = true;
            HeadSpriteIcon head = NGUITools.AddMissingComponent<HeadSpriteIcon>(NGUITools.FindChild(msgTemplateRight, "head/icon"));
            if (head)
            {
                string iconId = Singleton<RoleMode>.Instance.HeadIconCheck(MeVo.instance.custom_icon);
                head.SetInfo(MeVo.instance.Id, MeVo.instance.job, iconId, true);
            }

            Singleton<FriendMode>.Instance.isShowBubble_NewFriend = false;

            setIsSearching(false);
            FriendControl.Instance.GetReFriendInfo();
            Singleton<FriendMode>.Instance.GetNewMessage = false;
            Singleton<PrivateChatMode>.Instance.checkPrivMsgUnRead();
            // Makes the next updateFriendList reset the friend scroll view to the top.
            _needScrollView = true;
            var forceUpdate = false;

            // A curTalkVo with dataType 3 always ends on togRe, through the guide branch, the
            // not-a-friend branch or the plain check. These paths return early and skip the
            // rebuild at the end. Any other dataType opens togMyFriend.
            if (curTalkVo != null)
            {
                if (Singleton<GuildMode>.Instance.isGuideToChat)
                {
                    if (curTalkVo.dataType == 3)
                    {
                        setTogValueTrue(togRe, ref forceUpdate);
                        return;
                    }
                }
                else
                {
                    if (Singleton<FriendMode>.Instance.findFriend(curTalkVo.roleId) == null && curTalkVo.dataType == 3)
                    {
                        setTogValueTrue(togRe, ref forceUpdate);
                        return;
                    }
                }

                if (curTalkVo.dataType == 3)
                {
                    setTogValueTrue(togRe, ref forceUpdate);
                    return;
                }
                else
                {
                    setTogValueTrue(togMyFriend, ref forceUpdate);
                    autoSelectFirstOne();
                }
            }
            else
            {
                // Without a contact the order is: a pending private-chat request (stranger flag
                // picks togRe, else friends); the ring-progress flag; new friends with no new
                // message pick togStranger; a new message picks friends; otherwise togRe when
                // recent contacts exist. GetNewMessage was cleared above, so these tests see
                // whatever checkPrivMsgUnRead left in it.
                if (!isNewFriendView)
                {
                    if (Singleton<PrivateChatMode>.Instance.isShowPrivateChat)
                    {
                        if (Singleton<PrivateChatMode>.Instance.isShowStrang)
                        {
                            setTogValueTrue(togRe, ref forceUpdate);
                            autoSelectFirstOne();
                            Singleton<PrivateChatMode>.Instance.isShowStrang = false;
                            return;
                        }
                        else
                        {
                            setTogValueTrue(togMyFriend, ref forceUpdate);
                            autoSelectFirstOne();
                            Singleton<PrivateChatMode>.Instance.isShowPrivateChat = false;
                        }
                    }
                    else
                    {
                        if (Singleton<RingProgressMode>.Instance.isOpenFriendToggle)
                        {
                            setTogValueTrue(togMyFriend, ref forceUpdate);
                            autoSelectFirstOne();
                        }

                        if (Singleton<FriendMode>.Instance.GetNewFriend && !Singleton<FriendMode>.Instance.GetNewMessage)
                        {
                            setTogValueTrue(togStranger, ref forceUpdate);

                        }
                        else
                        {
                            if (Singleton<FriendMode>.Instance.GetNewMessage)
                            {
                                setTogValueTrue(togMyFriend, ref forceUpdate);
                                autoSelectFirstOne();
                            }
                            else
                            {
                                if (Singleton<FriendMode>.Instance.ReFriendList.Count > 0)
                                {
                                    setTogValueTrue(togRe, ref forceUpdate);
                                }
                            }
                        }
                    }
                }
                else
                {
                    isNewFriendView = false;
                    setTogValueTrue(togStranger, ref forceUpdate);
                }
            }

            // Shared tail: rebuild the list for whatever toggle is now on, then select a row on
            // the friend or recent toggle.
            updateFriendList();

            if (friendTog.value)
            {
                if (togMyFriend.value)
                {
                    autoSelectFirstOne();
                }
                else if (togRe.value)
                {
                    if (Singleton<FriendMode>.Instance.GuildChat != null)
                    {
                        AutoSelectReOne();
                    }
                    else
                    {
                        updateFriendList();
                    }
                }
            }
        }

        /// <summary>
        /// Marks the toggle as the starting one. When it is already on, only forceUpdate is set
        /// rather than assigning the value again.
        /// </summary>
        void setTogValueTrue(UIToggle tog, ref bool forceUpdate)
        {
            tog.startsActive = true;
            if (tog.value)
                forceUpdate = true;
            else
                tog.value = true;
        }

        /// <summary>
        /// Undoes what the open path set. It clears the guild chat entry and the guide, ring and
        /// private-chat flags, drops the guild row from the recent pool, forgets the contact, and
        /// flushes the chat log. It also lets ChatView adjust its channel.
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            // The help view lets go of this view's child node, which stays hidden with this view, so
            // the main screen's GM tip opens the help view's own window; that window it keeps.
            if (Singleton<GameHelpView>.Instance.gameObject == FindChild("GameHelpView"))
            {
                Singleton<GameHelpView>.Instance.CloseView();
                Singleton<GameHelpView>.Instance.gameObject = null;
            }
            Singleton<FriendMode>.Instance.GuildChat = null;

            Singleton<GuildMode>.Instance.isGuideToChat = false;
            Singleton<RingProgressMode>.Instance.isOpenFriendToggle = false;
            Singleton<PrivateChatMode>.Instance.PrivChatOpenViewRoleId = 0;
            if (Singleton<PrivateChatMode>.Instance.isShowPrivateChat)
            {
                Singleton<PrivateChatMode>.Instance.isShowPrivateChat = false;
            }
            if (GuildItem != null)
            {
                // Taking the guild row out of the pool and hiding it means the next recent-list
                // build clones a fresh row at that index instead of reusing it.
                ReFriendList.Remove(GuildItem);
                GuildItem.SetActive(false);
                GuildItem = null;
            }

            // Clearing the contact makes the next HandleAfterOpenView choose the toggle from mode
            // flags, unless OpenView(data) sets a new contact first.
            curTalkVo = null;
            Singleton<PrivateChatMode>.Instance.DataUpdate(23);
            Singleton<PrivateChatMode>.Instance.CheckWriteChatLog(true);
            Singleton<ChatView>.Instance.AdjustChannel();
            revengeView.Hide();
        }
        public override void RegisterUpdateHandler()
        {
            // PrivateChatMode and FriendMode both feed DataUpdated, which tells them apart by the
            // sender's type. ChatMode feeds UpdateMsg only. CancelUpdateHandler removes the same
            // three.
            Singleton<PrivateChatMode>.Instance.dataUpdated += DataUpdated;
            Singleton<FriendMode>.Instance.dataUpdated += DataUpdated;
            Singleton<ChatMode>.Instance.dataUpdated += UpdateMsg;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<PrivateChatMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<FriendMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<ChatMode>.Instance.dataUpdated -= UpdateMsg;
        }

        /// <summary>
        /// Reacts only to the team/guild role-info reply and only while this window is active. It
        /// closes the waiting view that a head tap opened, shows the popup if ChatMode asks, and
        /// then labels or hides the team and guild buttons.
        /// </summary>
        private void UpdateMsg(object sender, int code)
        {
            if (code == ChatMode.Instance.UPDATE_CHAT_MSG_GUILDE_TEAM && gameObject != null && gameObject.activeSelf == true)
            {
                if (WaitingView.Instance.IsOpened)
                {
                    WaitingView.Instance.CloseView();
                }
                if (ChatMode.Instance.isShowTanchang)
                {
                    tanchuang.gameObject.SetActive(true);
                }
                isTeamBtnOpen = true;
                isGuildBtnOpen = true;
                btn_team.SetActive(true);
                btn_guild.SetActive(true);
                btn_team.enabled = true;
                btn_guild.enabled = true;

                // Team label by case: player in a team and other not, FriendView_400; other in a
                // team and player not, FriendView_500; neither, FriendView_600; both, the button
                // is hidden. The first three match the invite, apply and create paths of
                // onTeamClick.
                if (TeamMode.Instance.MyTeamInfo != null && ChatMode.Instance.otherTeamId == 0)
                {
                    btn_team_label.text = LanguageManager.GetWord("FriendView_400");
                }
                else if (TeamMode.Instance.MyTeamInfo == null && ChatMode.Instance.otherTeamId != 0)
                {
                    btn_team_label.text = LanguageManager.GetWord("FriendView_500");
                }
                else if (TeamMode.Instance.MyTeamInfo == null && ChatMode.Instance.otherTeamId == 0)
                {
                    btn_team_label.text = LanguageManager.GetWord("FriendView_600");
                }
                else
                {
                    isTeamBtnOpen = false;
                    btn_team.SetActive(false);
                }

                // The guild button stays only when exactly one of the two is in a guild. Both or
                // neither hides it.
                if (MeVo.instance.guildId == 0 && ChatMode.Instance.otherGuildId != 0)
                {
                    btn_guild_label.text = LanguageManager.GetWord("FriendView_700");
                }
                else if (MeVo.instance.guildId != 0 && ChatMode.Instance.otherGuildId == 0)
                {
                    btn_guild_label.text = LanguageManager.GetWord("FriendView_800");
                }
                else
                {
                    isGuildBtnOpen = false;
                    btn_guild.SetActive(false);
                }

                //未上线
                if (!CurTalkVoNew.isOnline)
                {
                    isGuildBtnOpen = false;
                    btn_guild.SetActive(false);
                    isTeamBtnOpen = false;
                    btn_team.SetActive(false);
                }


                // Visible buttons stack at x 170 in steps of 70 from -75: team, guild, then block.
                // With both hidden, block moves up to -75. With only team, block sits at -145 and
                // team keeps its current position.
                if (isGuildBtnOpen == false && isTeamBtnOpen == true)
                {
                    btn_block.transform.localPosition = new Vector3(170, -145, 0);
                }

                if (isGuildBtnOpen == false && isTeamBtnOpen == false)
                {
                    btn_block.transform.localPosition = new Vector3(170, -75, 0);
                }

                if (isGuildBtnOpen == true && isTeamBtnOpen == false)
                {
                    btn_guild.transform.localPosition = new Vector3(170, -75, 0);
                    btn_block.transform.localPosition = new Vector3(170, -145, 0);
                }

                if (isGuildBtnOpen == true && isTeamBtnOpen == true)
                {
                    btn_team.transform.localPosition = new Vector3(170, -75, 0);
                    btn_guild.transform.localPosition = new Vector3(170, -145, 0);
                    btn_block.transform.localPosition = new Vector3(170, -215, 0);
                }
            }
        }

        /// <summary>
        /// PrivateChatMode codes 100 and 101 concern a private message. If it belongs to the open
        /// contact, ShowMsgs appends one bubble for 100 or redraws all for 101. Otherwise the list
        /// is rebuilt and the first friend selected. The stranger update is handled only while the
        /// stranger toggle is on.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            if (sender is PrivateChatMode)
            {
                if (code == 100 || code == 101)
                {
                    if (curTalkVo != null && curTalkVo.roleId == Singleton<PrivateChatMode>.Instance.PrivChatEventRoleId)
                    {
                        ShowMsgs(code == 100);
                    }
                    else
                    {
                        updateFriendList();
                        if (togMyFriend.value)
                        {
                            autoSelectFirstOne();
                        }
                    }
                }
                else if (code == Singleton<PrivateChatMode>.Instance.UPDATA_STANGER)
                {
                    if (togStranger.value)
                    {
                        updateFriendList();
                        // When the open dataType 3 contact has since become a friend, the right
                        // panel is closed instead of reselected.
                        if (curTalkVo != null && curTalkVo.dataType == 3 && Singleton<FriendMode>.Instance.findFriend(curTalkVo.roleId) != null)
                        {
                            curTalkVo = null;
                            rightGo.SetActive(false);
                        }
                        else
                        {
                            autoSelectFirstOne();
                        }
                    }
                }
            }
            else if (sender is FriendMode)
            {
                // FriendMode codes: 1 rebuilds. 10 refreshes visible friend rows in place. 6
                // enters search mode and shows the results. 4 clears the selection and rebuilds. 9
                // rebuilds on the recent toggle. 15 adds nearby-player rows on the stranger
                // toggle.
                if (code == 1)
                {
                    updateFriendList();

                }
                else if (code == 10)
                {
                    if (isSearching == false && togMyFriend.value == true)
                    {
                        updateFriendInfo();
                    }
                }
                else if (code == 6)
                {
                    setIsSearching(true);
                    updateFriendList();
                }
                else if (code == 4)
                {
                    curTalkVo = null;
                    rightGo.SetActive(false);
                    updateFriendList();
                }
                else if (code == 9)
                {
                    if (togRe.value)
                        updateFriendList();
                }
                else if (code == 15)
                {
                    if (togStranger.value)
                        UpdateRockFriendList();
                }
            }
        }

        /// <summary>
        /// Swaps the search and back buttons and hides the highlight while searching. Entering
        /// search hides the chat panel. Leaving it empties the search box.
        /// </summary>
        private void setIsSearching(bool value)
        {
            isSearching = value;
            btnBack.SetActive(isSearching);
            btnSearch.SetActive(!isSearching);
            selectGo.SetActive(!isSearching);
            if (isSearching == true)
            {
                rightGo.SetActive(false);

            }
            else
            {
                iptSearch.value = string.Empty;
            }
        }

        /// <summary>
        /// Armed by a drag on the friend list and cleared once every remaining row has been shown.
        /// </summary>
        bool beginInit = false;

        /// <summary>
        /// _beginTime is when Update last revealed rows. _beginIndex is the next friend row to
        /// reveal, set by updateFriendList. _needScrollView asks the next rebuild to reset
        /// scrolling. nextLogTime is when the chat log is next written.
        /// </summary>
        float _beginTime;
        int _beginIndex;
        bool _needScrollView;
        float nextLogTime;

        /// <summary>
        /// Runs every frame. It lets ChatView update the voice widgets, refreshes the two red dots,
        /// keeps the chat panel closed on the stranger toggle, reveals pending rows and writes the
        /// chat log every 15 seconds.
        /// </summary>
        public override void Update()
        {
            ChatView.Instance.Update(soundBeginView, soundBeginLabel);


            strangerTips.SetActive(FriendMode.Instance.GetNewFriend);
            friendTips.SetActive(PrivateChatMode.Instance.haveUnReadFriendMsg);
           
            if (rightGo.activeSelf && togStranger.value)
            {
                rightGo.SetActive(false);
            }

            // At most once per 0.3 seconds while armed. The friend toggle reveals two rows per
            // tick and the recent toggle one, stopping when _beginIndex reaches the list count.
            // For example, with 10 friends rows 0 to 5 are already on and _beginIndex is 6, so
            // ticks show 6 and 7, then 8 and 9, then stop.
            if (beginInit && Time.time - _beginTime > 0.3f)
            {

                _beginTime = Time.time;
                List<PRelationInfo> list = FriendMode.Instance.friendsList;

                if (list == null)
                {
                    beginInit = false;
                    return;
                }
                int tCount = list.Count;
                if (togMyFriend.value)
                {
                    if (tCount <= _beginIndex)
                    {
                        beginInit = false;
                        return;
                    }
                    friendGoList[_beginIndex++].gameObject.SetActive(true);
                    if (tCount <= _beginIndex)
                    {
                        beginInit = false;
                        return;
                    }
                    friendGoList[_beginIndex++].gameObject.SetActive(true);

                }
                else if (togRe.value)
                {
                    if (FriendMode.Instance.ReFriendList.Count <= _beginIndex)
                    {
                        beginInit = false;
                        return;
                    }
                    ReFriendList[_beginIndex++].gameObject.SetActive(true);
                }
            }
             
            if (Time.time > nextLogTime)
            {
                nextLogTime = Time.time + 15f;
                Singleton<PrivateChatMode>.Instance.CheckWriteChatLog(false);
            }

        }

        /// <summary>
        /// Refreshes only the active friend rows in place, without re-sorting. Each row's name is
        /// parsed back to a role id and looked up again. If that id is the open contact, curTalkVo
        /// and the right header are rebuilt too.
        /// </summary>
        private void updateFriendInfo()
        {
            for (int i = 0; i < friendGoList.Count; i++)
            {
                if (friendGoList[i].activeSelf)
                {
                    PRelationInfo info = FriendMode.Instance.findFriend(System.UInt64.Parse(friendGoList[i].name));
                    if (info != null)
                    {
                        if (curTalkVo != null && info.roleId == curTalkVo.roleId)
                        {
                            curTalkVo = new TalkVo(info);
                            showRightViewRoleInfo();
                        }
                        VisibleFriendItem(new TalkVo(info), i, true);
                    }
                }
            }
        }

        GameObject ReGameHelper;
        /// <summary>
        /// Sends a friend request to the row's player and removes its id from RamdomFriendId, so a
        /// later nearby result may build a row for it again. The row is hidden but stays in
        /// RamdomFriendList.
        /// </summary>
        void OnRamdomFriendAdd(GameObject go)
        {
            FriendControl.Instance.SendFriendAskInfo(System.UInt64.Parse(go.name));
            if (FriendMode.Instance.RamdomFriendId.Contains(System.UInt64.Parse(go.name)))
            {
                FriendMode.Instance.RamdomFriendId.Remove(System.UInt64.Parse(go.name));
            }
            go.SetActive(false);
            RamdomFriendGrid.Reposition();
        }

        /// <summary>
        /// Sorts FriendMode's nearby list in place by level, highest first; for example levels 50,
        /// 30, 40 become 50, 40, 30. It then appends a row only for ids not yet in RamdomFriendId.
        /// Rows from earlier results stay as they were.
        /// </summary>
        void UpdateRockFriendList()
        {
            List<PRelationNear> Rocklist = FriendMode.Instance.RockFriendList;
            if (Rocklist == null)
            {
                return;
            }
            Rocklist.Sort((PRelationNear a, PRelationNear b) => { return b.lvl.CompareTo(a.lvl); });
            for (int i = 0; i < Rocklist.Count; i++)
            {
                if (!FriendMode.Instance.RamdomFriendId.Contains(Rocklist[i].roleId))
                {
                    GameObject item = NGUITools.AddChild(RamdomFriendGrid.gameObject, randomFriendTemplete);
                    item.name = Rocklist[i].roleId.ToString();
                    FriendMode.Instance.RamdomFriendId.Add(Rocklist[i].roleId);
                    item.SetActive(true);
                    UILabel nametxt = NGUITools.FindInChild<UILabel>(item, "name");
                    nametxt.text = Rocklist[i].name;
                    UILabel lvlText = NGUITools.FindInChild<UILabel>(item, "lvl");
                    lvlText.text = LanguageManager.GetWord("FriendView_900") + RoleRebornMode.Instance.GetRebornAndLv(Rocklist[i].lvl).ToString();
                    HeadSpriteIcon head = NGUITools.AddMissingComponent<HeadSpriteIcon>(NGUITools.FindChild(item, "head/icon"));
                    if (head)
                    {
                        string iconId = Singleton<RoleMode>.Instance.HeadIconCheck(Rocklist[i].customIcon);
                        head.SetInfo(Rocklist[i].roleId, Rocklist[i].job, iconId, true);
                    }
                    Button btnAdd = NGUITools.FindInChild<Button>(item, "btn_r_Add");
                    // The closure captures this row, and the row's name holds the role id that
                    // OnRamdomFriendAdd parses.
                    btnAdd.onClick = delegate (GameObject go)
                    {
                        OnRamdomFriendAdd(item);
                    };
                    RamdomFriendList.Add(item);

                }
            }
            RamdomFriendGrid.Reposition();
        }
        private GameObject GuildItem;
        /// <summary>
        /// Rebuilds the left list for the current mode. All friend-pool and recent rows are hidden
        /// first, then reused by index. In order: search results, the friend list, the recent list,
        /// or requests plus strangers. Afterwards the grids are repositioned, a recent row is
        /// auto-selected on togRe, and scrolling may be reset.
        /// </summary>
        public void updateFriendList()
        {
            noneGo.SetActive(false);

            clearFriendList();

            CloseReFriend();

            int i = 0;
            int tCount = 0;
            if (!isSearching)
            {
                if (togMyFriend.value)
                {
                    List<PRelationInfo> list = FriendMode.Instance.friendsList;

                    if (!FriendMode.Instance.HasBuildHeaperInFriend)
                    {
                        FriendMode.Instance.HasBuildHeaperInFriend = true;
                    }

                    // With no friend data yet the method stops here, leaving the list empty and
                    // skipping the grid and scroll steps below.
                    if (list == null)
                    {
                        return;
                    }
                    // Sorts FriendMode's list in place with FriendSortFunc, so row order follows
                    // that list and autoSelectFirstOne picks its first entry.
                    list.Sort(PrivateChatMode.Instance.FriendSortFunc);

                    int count = list.Count;
                    // Only the first six rows are switched on unless DeleteFriendFlag is set. The
                    // rest are built hidden, and Update reveals them after a drag. With 10
                    // friends, rows 0 to 5 show and _beginIndex is 6. With the flag, all 10 show
                    // and _beginIndex is 10.
                    int MaxCount = FriendMode.Instance.DeleteFriendFlag ? count : Mathf.Min(count, 6);
                    int index = MaxCount;

                    _beginIndex = index;

                    for (i = 0; i < count; i++)
                    {
                        tCount++;
                        VisibleFriendItem(new TalkVo(list[i]), i, i < index);
                    }

                    txtNone.text = LanguageManager.GetWord("PrivateChatView_300");
                }
                else if (togRe.value)
                {

                    CloseReFriend();
                    // The guild chat entry, when present, goes first, followed by each recent
                    // contact not already in the list. Every row is active, so no staggered reveal
                    // applies.
                    List<PRelationInfo> Relist = new List<PRelationInfo>();
                    if (FriendMode.Instance.GuildChat != null)
                    {
                        Relist.Add(FriendMode.Instance.GuildChat);
                    }
                    foreach (PRelationInfo item in FriendMode.Instance.ReFriendList)
                    {
                        if (!Relist.Contains(item))
                        {
                            Relist.Add(item);
                        }
                    }

                    int index = 0;

                    for (i = 0; i < Relist.Count; i++)
                    {
                        tCount++;
                        VisibleReFriendItem(new TalkVo(Relist[i]), index++, true);
                    }

                }
                else//stranger和askList合并到stranger
                {
                    // Requests come first in their own grid, then strangers without a pending
                    // request go into the friend pool. One index runs through both loops, so
                    // stranger rows start at friendGoList index askList.Count and the slots below
                    // stay hidden.
                    int index = 0;

                    for (i = 0; i < FriendMode.Instance.askList.Count; i++)
                    {
                        tCount++;
                        AddFriendItem(new TalkVo(FriendMode.Instance.askList[i]), index++, true);
                    }

                    for (i = 0; i < PrivateChatMode.Instance.StrangerList.Count; i++)
                    {
                        if (FriendMode.Instance.findApplyList(PrivateChatMode.Instance.StrangerList[i].roleId) != null)
                        {
                            continue;
                        }
                        tCount++;
                        VisibleFriendItem(new TalkVo(PrivateChatMode.Instance.StrangerList[i]), index++, true);
                    }

                    // The empty note shows only when neither a request nor a stranger produced a
                    // row.
                    noneGo.SetActive(index <= 0);
                    txtNone.text = LanguageManager.GetWord("PrivateChatView_400");
                }
            }//搜索结果
            else
            {
                List<PRelationNear> list = FriendMode.Instance.searchResultList;

                for (i = 0; i < list.Count; i++)
                {
                    tCount++;
                    VisibleFriendItem(new TalkVo(list[i]), i, true);
                }

                noneGo.SetActive(list.Count <= 0);
                txtNone.text = LanguageManager.GetWord("PrivateChatView_500");
            }
            AddFriendGrid.Reposition();
            friendGrid.Reposition();
            if (togRe.value)
            {
                AutoSelectReOne();
            }

            // Scrolling goes back to the top after a tab change or an open, or whenever fewer than
            // four rows were built.
            if (_needScrollView || tCount < 4 )
            {
                friendScrollView.ResetPosition();
                _needScrollView = false;
            }
        }
        /// <summary>
        /// Builds a request row only while askList is non-empty and only once per role id, which it
        /// records in AddFriendRoldId. Repeated rebuilds therefore do not stack duplicates. The
        /// Agree button accepts through onAgreed using the id parsed from the row's name.
        /// </summary>
        private void AddFriendItem(TalkVo data, int index, bool active)
        {
            if (FriendMode.Instance.askList.Count >= 1)
            {
                if (!FriendMode.Instance.AddFriendRoldId.Contains(data.roleId))
                {
                    GameObject item = NGUITools.AddChild(AddFriendGrid.gameObject, addFriendTemplete);
                    AddFriendList.Add(item);
                    item.name = data.roleId.ToString();
                    item.transform.localPosition = new Vector3(item.transform.localPosition.x, friendGrid.cellHeight * -index, item.transform.localPosition.z);
                    item.gameObject.SetActive(active);
                    FriendMode.Instance.AddFriendRoldId.Add(System.UInt64.Parse(item.name));
                    Button btnAgree = NGUITools.FindInChild<Button>(item, "btn_Agrees");
                    btnAgree.onClick = delegate(GameObject go)
                    {
                        onAgreed(System.UInt64.Parse(item.name), item);
                    };
                    NGUITools.FindChild(item, "hhhd").SetActive(PrivateChatMode.Instance.checkMsgUnRead(data.roleId));
                    UILabel nametxt = NGUITools.FindInChild<UILabel>(item, "name");
                    UILabel desclbl = NGUITools.FindInChild<UILabel>(item, "desc");
                    UILabel lvl = NGUITools.FindInChild<UILabel>(item, "head/lv");
                    HeadSpriteIcon head = NGUITools.AddMissingComponent<HeadSpriteIcon>(NGUITools.FindChild(item, "head/icon"));
                    bool isOn = data.isOnline;
                    com.game.Public.UICommon.UIUtils.SetVipSprite(NGUITools.FindInChild<UISprite>(item, "vip"), data.vip);
                    nametxt.text = string.Format(isOn ? "[5e4641]{0}[-]" : "[7c7c7c]{0}[-]", data.name);

                    // setLvView chooses between the reborn and plain level nodes for the given
                    // level.
                    RoleRebornControl.Instance.setLvView(data.lvl, NGUITools.FindChild(item, "head/reborn"), NGUITools.FindChild(item, "head/noReborn"), isOn ? "[FFFFFF]" : "[FFFFFF]");
                    UILabel txtLvl = NGUITools.FindInChild<UILabel>(item, "head/reborn/lv");
                    txtLvl.color = ColorConst.WHITE_COLOR;
                    UILabel txtLvl2 = NGUITools.FindInChild<UILabel>(item, "head/reborn/lv");
                    txtLvl2.color = ColorConst.WHITE_COLOR;
                    if (head)
                    {
                        if (head.spr_img)
                            head.spr_img.IsGray = !isOn;
                        if (head.tex_img)
                            head.tex_img.IsGray = !isOn;
                        string iconId = Singleton<RoleMode>.Instance.HeadIconCheck(data.customIcon);
                        head.SetInfo(data.roleId, data.job, iconId, true);
                    }

                    // The description depends on dataType. Types 1 and 3 show fight points with
                    // different text keys, or a fixed text while searching. Type 2 always shows a
                    // fixed text, and any other type clears it.
                    switch (data.dataType)
                    {
                        case 1:
                            if (isSearching)
                            {
                                desclbl.text = LanguageManager.GetWord("PrivateChatView_600");
                            }
                            else
                            {
                                string fightPointText = string.Format(LanguageManager.GetWord("PrivateChatView_700"), data.fightpoint);
                                desclbl.text = isOn ? string.Format("[7c7c7c]{0}[-]", fightPointText) : string.Format("[7c7c7c]{0}[-]", fightPointText);
                            }
                            break;
                        case 2:
                            desclbl.text = string.Format("[ffffff]{0}[-]", LanguageManager.GetWord("PrivateChatView_800"));
                            break;
                        case 3:
                            if (isSearching)
                            {
                                desclbl.text = string.Format("[ffffff]{0}[-]", LanguageManager.GetWord("PrivateChatView_900"));
                            }
                            else
                            {
                                string fightPointText = string.Format(LanguageManager.GetWord("PrivateChatView_1000"), data.fightpoint);
                                desclbl.text = isOn ? string.Format("[7c7c7c]{0}[-]", fightPointText) : string.Format("[7c7c7c]{0}[-]", fightPointText);
                            }
                            break;
                        default:
                            desclbl.text = string.Empty;
                            break;
                    }

                    // A row for the open contact gets the highlight, so a rebuild keeps the
                    // selection visible.
                    if (curTalkVo != null && data.roleId == curTalkVo.roleId)
                    {
                        setSelectUI(item);
                    }
                }
            }
        }

        /// <summary>
        /// Public entry that reselects a row for the current inner toggle: the recent row on togRe,
        /// otherwise the first friend.
        /// </summary>
        public void SelectAfterCloseHelper()
        {
            if (togRe.value)
            {
                AutoSelectReOne();
            }
            else if (togMyFriend.value)
            {
                autoSelectFirstOne();
            }
        }
        /// <summary>
        /// Fills or creates recent row number index, in the same layout as VisibleFriendItem. It
        /// also remembers the row of the guild chat entry in GuildItem so closing can release it.
        /// </summary>
        private void VisibleReFriendItem(TalkVo data, int index, bool active)
        {
            GameObject item;
            if (index >= ReFriendList.Count)
            {
                item = NGUITools.AddChild(friendGrid.gameObject, friendGridTemplete);
                ReFriendList.Add(item);
                item.transform.localPosition = new Vector3(item.transform.localPosition.x, friendGrid.cellHeight * -index, item.transform.localPosition.z);
            }
            else
            {
                item = ReFriendList[index];
            }

            if (FriendMode.Instance.GuildChat != null)
            {
                if (data.roleId == FriendMode.Instance.GuildChat.roleId)
                {
                    GuildItem = item;
                }
            }

            item.name = data.roleId.ToString();
            item.gameObject.SetActive(active);

            // A row whose role id is 0 is special. It gets OnHelperClick, the GameManager sprite,
            // no level nodes and no description, and its red dot follows HasGetGmMessage. It is
            // kept in ReGameHelper so friend-pool builds can hide it.
            if (item.name == "0")
            {
                ReGameHelper = item.gameObject;
                item.GetComponent<UIWidgetContainer>().onClick = OnHelperClick;
            }
            else
            {
                item.GetComponent<UIWidgetContainer>().onClick = onFriendItemClick;
            }

            UILabel nametxt = NGUITools.FindInChild<UILabel>(item, "name");
            UILabel desclbl = NGUITools.FindInChild<UILabel>(item, "desc");
            UILabel lvl = NGUITools.FindInChild<UILabel>(item, "head/lv");
            UISprite headImg = NGUITools.FindInChild<UISprite>(item, "head/icon");
            Button btn_head = NGUITools.FindInChild<Button>(item, "head");
            HeadSpriteIcon head = NGUITools.AddMissingComponent<HeadSpriteIcon>(NGUITools.FindChild(item, "head/icon"));
            bool isOnline = data.isOnline;
            com.game.Public.UICommon.UIUtils.SetVipSprite(NGUITools.FindInChild<UISprite>(item, "vip"), data.vip);
            nametxt.text = string.Format(isOnline ? "[5e4641]{0}[-]" : "[7c7c7c]{0}[-]", data.name);

            if (data.roleId != 0)
            {
                NGUITools.FindChild(item, "hhhd").SetActive(PrivateChatMode.Instance.checkMsgUnRead(data.roleId));
                RoleRebornControl.Instance.setLvView(data.lvl, NGUITools.FindChild(item, "head/reborn"), NGUITools.FindChild(item, "head/noReborn"), isOnline ? "[FFFFFF]" : "[FFFFFF]");
                if (head)
                {
                    if (head.spr_img)
                        head.spr_img.IsGray = !isOnline;
                    if (head.tex_img)
                        head.tex_img.IsGray = !isOnline;
                    string iconId = Singleton<RoleMode>.Instance.HeadIconCheck(data.customIcon);
                    head.SetInfo(data.roleId, data.job, iconId, true);
                }
                // Tapping a row's head stores the player in CurTalkVoNew, requests their role data
                // and opens the waiting view. UpdateMsg handles the reply by closing that view and
                // showing the popup.
                btn_head.onClick = delegate (GameObject o)
                {
                    CurTalkVoNew = data;
                    ChatMode.Instance.createAndInviteId = (uint)data.roleId;
                    ChatMode.Instance.isOpenFriendView = false;
                    ChatMode.Instance.requestChatRoleInfo(data.roleId, true);
                    tanchuang.SetActive(false);
                    WaitingView.Instance.OpenView();
                };
            }
            else
            {
                head.tex_img.IsGray = false;
                nametxt.text = data.name;
                nametxt.transform.localPosition = new Vector3(-22, 0, 0);
                nametxt.fontSize = 20;
                nametxt.color = ColorConst.BLUEItem_COLOR;
                NGUITools.FindChild(item, "hhhd").SetActive(PrivateChatMode.Instance.HasGetGmMessage);
                headImg.spriteName = "GameManager";
                NGUITools.FindChild(item, "head/reborn").SetActive(false);
                NGUITools.FindChild(item, "head/noReborn").SetActive(false);
            }

            UILabel txtLvl = NGUITools.FindInChild<UILabel>(item, "head/reborn/lv");
            txtLvl.color = ColorConst.WHITE_COLOR;
            UILabel txtLvl2 = NGUITools.FindInChild<UILabel>(item, "head/reborn/lv");
            txtLvl2.color = ColorConst.WHITE_COLOR;
            if (data.roleId == 0) NGUITools.SetActive(desclbl, false);
            switch (data.dataType)
            {
                case 1:
                    if (isSearching)
                    {
                        desclbl.text = LanguageManager.GetWord("PrivateChatView_600");
                    }
                    else
                    {
                        string temp = string.Format(LanguageManager.GetWord("PrivateChatView_700"), data.fightpoint);
                        desclbl.text = isOnline ? string.Format("[7c7c7c]{0}[-]", temp) : string.Format("[7c7c7c]{0}[-]", temp);
                    }
                    break;
                case 2:
                    desclbl.text = string.Format("[ffffff]{0}[-]", LanguageManager.GetWord("PrivateChatView_800"));
                    break;
                case 3:
                    if (isSearching)
                    {
                        desclbl.text = string.Format("[ffffff]{0}[-]", LanguageManager.GetWord("PrivateChatView_900"));
                    }
                    else
                    {
                        string temp = string.Format(LanguageManager.GetWord("PrivateChatView_1000"), data.fightpoint);
                        desclbl.text = isOnline ? string.Format("[7c7c7c]{0}[-]", temp) : string.Format("[7c7c7c]{0}[-]", temp);
                    }
                    break;
                default:
                    desclbl.text = string.Empty;
                    break;
            }

            if (curTalkVo != null && data.roleId == curTalkVo.roleId)
            {
                setSelectUI(item);
            }
        }

        /// <summary>
        /// Hides every recent row. Both the friend and recent pools are children of friendGrid, so
        /// this clears the way for the friend pool.
        /// </summary>
        private void CloseReFriend()
        {
            if (ReFriendList != null && ReFriendList.Count > 0)
            {
                foreach (GameObject item in ReFriendList)
                {
                    item.SetActive(false);
                }
            }
        }
        
        /// <summary>
        /// Same layout as VisibleReFriendItem, on the friend pool. It first hides the recent rows
        /// and the special 0 row, which share this grid.
        /// </summary>
        private void VisibleFriendItem(TalkVo data, int index, bool active)
        {
            if (ReGameHelper != null)
            {
                ReGameHelper.SetActive(false);
            }

            CloseReFriend();

            GameObject item;
            // Only a new index clones a row and gives it its start height. Reused rows keep their
            // position, and the grid's Reposition arranges them.
            if (index >= friendGoList.Count)
            {
                item = NGUITools.AddChild(friendGrid.gameObject, friendGridTemplete);
                friendGoList.Add(item);
                item.transform.localPosition = new Vector3(item.transform.localPosition.x, friendGrid.cellHeight * -index, item.transform.localPosition.z);
            }
            else
            {
                item = friendGoList[index];
            }

            item.name = data.roleId.ToString();
            item.gameObject.SetActive(active);
            if (item.name == "0")
            {
                item.GetComponent<UIWidgetContainer>().onClick = OnHelperClick;
            }
            else
            {
                item.GetComponent<UIWidgetContainer>().onClick = onFriendItemClick;
            }

            UILabel nametxt = NGUITools.FindInChild<UILabel>(item, "name");
            UILabel desclbl = NGUITools.FindInChild<UILabel>(item, "desc");
            UILabel lvl = NGUITools.FindInChild<UILabel>(item, "head/lv");
            UISprite headImg = NGUITools.FindInChild<UISprite>(item, "head/icon");
            HeadSpriteIcon head = NGUITools.AddMissingComponent<HeadSpriteIcon>(NGUITools.FindChild(item, "head/icon"));
            bool isOnline = data.isOnline;
            com.game.Public.UICommon.UIUtils.SetVipSprite(NGUITools.FindInChild<UISprite>(item, "vip"), data.vip);
            nametxt.text = string.Format(isOnline ? "[5e4641]{0}[-]" : "[7c7c7c]{0}[-]", data.name);
            Button btn_head = NGUITools.FindInChild<Button>(item, "head");
            
            if (data.roleId != 0)
            {
                NGUITools.FindChild(item, "hhhd").SetActive(PrivateChatMode.Instance.checkMsgUnRead(data.roleId));
                RoleRebornControl.Instance.setLvView(data.lvl, NGUITools.FindChild(item, "head/reborn"), NGUITools.FindChild(item, "head/noReborn"), isOnline ? "[FFFFFF]" : "[FFFFFF]");
                if (head)
                {
                    if (head.spr_img)
                        head.spr_img.IsGray = !isOnline;
                    if (head.tex_img)
                        head.tex_img.IsGray = !isOnline;
                    string iconId = Singleton<RoleMode>.Instance.HeadIconCheck(data.customIcon);
                    head.SetInfo(data.roleId, data.job, iconId, true);
                }

                btn_head.onClick = delegate (GameObject o)
                {
                    CurTalkVoNew = data;
                    ChatMode.Instance.createAndInviteId = (uint)data.roleId;
                    ChatMode.Instance.isOpenFriendView = false;
                    ChatMode.Instance.requestChatRoleInfo(data.roleId, true);
                    tanchuang.SetActive(false);
                    WaitingView.Instance.OpenView();
                };
            }
            else
            {
                head.tex_img.IsGray = false;
                nametxt.text = data.name;
                nametxt.transform.localPosition = new Vector3(-22, 0, 0);
                nametxt.fontSize = 20;
                nametxt.color = ColorConst.BLUEItem_COLOR;
                NGUITools.FindChild(item, "hhhd").SetActive(PrivateChatMode.Instance.HasGetGmMessage);
                headImg.spriteName = "GameManager";
                NGUITools.FindChild(item, "head/reborn").SetActive(false);
                NGUITools.FindChild(item, "head/noReborn").SetActive(false);
            }
            UILabel txtLvl = NGUITools.FindInChild<UILabel>(item, "head/reborn/lv");
            txtLvl.color = ColorConst.WHITE_COLOR;
            UILabel txtLvl2 = NGUITools.FindInChild<UILabel>(item, "head/reborn/lv");
            txtLvl2.color = ColorConst.WHITE_COLOR;
            if (data.roleId == 0) NGUITools.SetActive(desclbl, false);
            switch (data.dataType)
            {
                case 1:
                    if (isSearching)
                    {
                        desclbl.text = LanguageManager.GetWord("PrivateChatView_600");
                    }
                    else
                    {
                        string temp = string.Format(LanguageManager.GetWord("PrivateChatView_700"), data.fightpoint);
                        desclbl.text = isOnline ? string.Format("[7c7c7c]{0}[-]", temp) : string.Format("[7c7c7c]{0}[-]", temp);
                    }
                    break;
                case 2:
                    desclbl.text = string.Format("[ffffff]{0}[-]", LanguageManager.GetWord("PrivateChatView_800"));
                    break;
                case 3:
                    if (isSearching)
                    {
                        desclbl.text = string.Format("[ffffff]{0}[-]", LanguageManager.GetWord("PrivateChatView_900"));
                    }
                    else
                    {
                        string temp = string.Format(LanguageManager.GetWord("PrivateChatView_1000"), data.fightpoint);
                        desclbl.text = isOnline ? string.Format("[7c7c7c]{0}[-]", temp) : string.Format("[7c7c7c]{0}[-]", temp);
                    }
                    break;
                default:
                    desclbl.text = string.Empty;
                    break;
            }

            if (curTalkVo != null && data.roleId == curTalkVo.roleId)
            {
                setSelectUI(item);
            }
        }

        /// <summary>
        /// Hides friend rows without removing them, so later builds reuse them by index.
        /// </summary>
        private void clearFriendList()
        {
            foreach (GameObject item in friendGoList)
            {
                item.SetActive(false);
            }
        }

        void OnHelperClick(GameObject go)
        {
        }

        /// <summary>
        /// Turns a clicked row into curTalkVo by parsing the row's name as a role id. Friend
        /// toggle: friends, then search results. Recent toggle: the guild chat entry or a recent
        /// contact, then search results. Stranger toggle: requests, strangers, recent contacts,
        /// then search results. It then retargets ChatView, clears the row's dot, moves the
        /// highlight and shows the chat panel.
        /// </summary>
        private void onFriendItemClick(GameObject go)
        {
            UInt64 roleId = System.UInt64.Parse(go.name);
            NowID = roleId;
            if (togMyFriend.value)
            {
                PRelationInfo info = FriendMode.Instance.findFriend(roleId);
                if (info != null)
                {
                    curTalkVo = new TalkVo(info);
                }
                else if (FriendMode.Instance.findSearchResult(roleId) != null)
                {
                    curTalkVo = new TalkVo(FriendMode.Instance.findSearchResult(roleId));
                }
                else
                {
                    // On the friend and recent toggles, an id found nowhere leaves the current
                    // selection and panel unchanged.
                    return;
                }
            }

            else if (togRe.value)
            {
                if (FriendMode.Instance.GuildChat != null)
                {
                    if (roleId != FriendMode.Instance.GuildChat.roleId)
                    {
                        var re_info = FriendMode.Instance.FindReFriend(roleId);
                        if (re_info != null)
                        {
                            curTalkVo = new TalkVo(re_info);

                        }
                        else if (FriendMode.Instance.findSearchResult(roleId) != null)
                        {
                            curTalkVo = new TalkVo(FriendMode.Instance.findSearchResult(roleId));
                        }
                        else
                        {
                            return;
                        }
                    }
                    else
                    {
                        PRelationInfo temp = FriendMode.Instance.GuildChat;
                        if (temp != null)
                        {
                            curTalkVo = new TalkVo(temp);
                        }
                        else if (temp != null)
                        {
                            curTalkVo = new TalkVo(temp);
                        }
                        else
                        {
                            return;
                        }
                    }

                }
                else
                {
                    var re_info = FriendMode.Instance.FindReFriend(roleId);
                    if (re_info != null)
                    {
                        curTalkVo = new TalkVo(re_info);

                    }
                    else if (FriendMode.Instance.findSearchResult(roleId) != null)
                    {
                        curTalkVo = new TalkVo(FriendMode.Instance.findSearchResult(roleId));
                    }
                    else
                    {
                        return;
                    }
                }

            }
            else
            {
                PRelationApply info = FriendMode.Instance.findApplyList(roleId);
                if (info != null)
                {
                    curTalkVo = new TalkVo(info);
                }
                else
                    //stranger和askList合并到stranger
                {
                    PStranger info2 = PrivateChatMode.Instance.findStranger(roleId);
                    if (info2 != null)
                    {
                        curTalkVo = new TalkVo(info2);
                    }
                    else
                    {
                        var re_info = FriendMode.Instance.findReFriend(roleId);
                        if (re_info != null)
                        {
                            curTalkVo = new TalkVo(re_info);
                        }
                        else
                        {
                            curTalkVo = new TalkVo(FriendMode.Instance.findSearchResult(roleId));
                        }
                    }
                }
            }
            // Points ChatView's private chat at this contact, so SendMsgOnClick's DoSend goes to
            // them.
            ChatView.Instance.SetPrivateChatObject(curTalkVo.name, curTalkVo.roleId);
            NGUITools.FindChild(go, "hhhd").SetActive(false);
			setSelectUI(go);
            showRightView();
            // A contact opened from search results is added to PrivateChatMode's stranger list.
            if (isSearching)
            {
                Singleton<PrivateChatMode>.Instance.AddStranger(curTalkVo);
            }

        }

        /// <summary>
        /// Parents the single highlight under the row with zero offset and unit scale, so it covers
        /// the row in whichever grid the row lives.
        /// </summary>
        private void setSelectUI(GameObject parent)
        {
            selectGo.SetActive(true);
            selectGo.transform.parent = parent.transform;
            selectGo.transform.localPosition = Vector3.zero;
            selectGo.transform.localScale = Vector3.one;
        }

        /// <summary>
        /// Acts only for the toggle switching on. It closes the popup, leaves search and asks for a
        /// scroll reset. The stranger toggle shows both side panels, hides the chat panel, requests
        /// request and stranger data, and waits for the replies. The recent toggle requests fresh
        /// data, then rebuilds from the cache and selects a row. Otherwise the friend list is
        /// rebuilt and its first row selected.
        /// </summary>
        private void onFriendTogChange(bool state)
        {
            if (!state) return;
            GnCloseOnClick(null);
            setIsSearching(false);
            _needScrollView = true;
            if (togStranger.value)
            {
                leftGo.SetActive(true);
                rightGo.SetActive(false);
                leftGo2.SetActive(true);
                rightGo2.SetActive(true);
                FriendControl.Instance.SendRequestForAskListInfo();
                Singleton<ChatMode>.Instance.SendStrangerInfo();
                Singleton<WaitingView>.Instance.OpenView();
                Singleton<GameHelpView>.Instance.CloseView();
            }
            else if (UIToggle.current == togRe)
            {
                leftGo.SetActive(true);
                rightGo.SetActive(true);
                leftGo2.SetActive(false);
                rightGo2.SetActive(false);
                FriendControl.Instance.GetReFriendInfo();
                updateFriendList();
                AutoSelectReOne();
            }
            else
            {
                leftGo.SetActive(true);
                rightGo.SetActive(true);
                leftGo2.SetActive(false);
                rightGo2.SetActive(false);
                updateFriendList();
                autoSelectFirstOne();
            }
        }
        /// <summary>
        /// Hides the chat panel, then selects only when the first recent row is active. Without a
        /// guild chat entry it clicks that first row. With one it clicks the matching row and ends
        /// the guide, and if no row matches the panel stays hidden.
        /// </summary>
        private void AutoSelectReOne()
        {
            rightGo.SetActive(false);
            if (ReFriendList.Count > 0 && ReFriendList[0].activeSelf)
            {
                if (FriendMode.Instance.GuildChat == null)
                {
                    onFriendItemClick(ReFriendList[0]);
                }
                else
                {
                    for (int i =0; i < ReFriendList.Count;i++)
                    {
                        if (ReFriendList[i].name == FriendMode.Instance.GuildChat.roleId.ToString())
                        {
                            onFriendItemClick(ReFriendList[i]);
                            GuildMode.Instance.isGuideToChat = false;
                        }
                    }
                }

            }
        }
        /// <summary>
        /// While the guild guide is active this defers to the recent selection. Otherwise it hides
        /// the chat panel and clicks row 0 of the friend pool, but only when friends exist and that
        /// row is active.
        /// </summary>
        private void autoSelectFirstOne()
        {
            if (GuildMode.Instance.isGuideToChat)
            {
                AutoSelectReOne();
                return;
            }
            rightGo.SetActive(false);

            List<PRelationInfo> list = FriendMode.Instance.friendsList;
			
            if (list.Count > 0 && friendGoList.Count > 0 && friendGoList[0].activeSelf)
            {
                onFriendItemClick(friendGoList[0]);
            }
        }

        /// <summary>
        /// Empty input is ignored and a single character gets a warning. A three-second cooldown is
        /// kept in server time: a search at 1000 sets timeTemp to 1003, a retry at 1001 reports 2
        /// remaining, and 1003 is allowed again.
        /// </summary>
        private void onBtnSearchClick(GameObject go)
        {
            string nameOrId = iptSearch.value;
            if (StringUtils.isEmpty(nameOrId))
            {
                return;
            }
            if (nameOrId.Length<2 )
            {
                MessageManager.Show(LanguageManager.GetWord("FriendRecommendListView_400"));
                return;
            }

            if (timeTemp > 0 && timeTemp - ServerTime.Instance.Timestamp>0)
            {
                MessageManager.Show(string.Format(LanguageManager.GetWord("FriendRecommendListView_500"), (timeTemp - ServerTime.Instance.Timestamp)));
            }
            else
            {
                FriendControl.Instance.SendRequestForSearchRole(nameOrId);
                timeTemp = ServerTime.Instance.Timestamp + 3;
            }

        }

        /// <summary>
        /// Leaves search mode, rebuilds the current toggle's list and selects its first friend.
        /// </summary>
        void onBtnBackClick(GameObject go)
        {
            setIsSearching(false);
            updateFriendList();
            autoSelectFirstOne();
        }

        /// <summary>
        /// Checks ChatMode.CheckCanInteractive, then opens FlowerView for the selected contact when
        /// one exists. Unlike onbtnSendFlower it keeps this window open.
        /// </summary>
        void onBtnFlowerClick(GameObject go)
        {
            //检查能否互动
            if (!Singleton<ChatMode>.Instance.CheckCanInteractive())
            {
                return;
            }

            if (curTalkVo == null)
                return;
            UInt64 userId = curTalkVo.roleId;
            if (userId > 0)
            {
                Singleton<FlowerView>.Instance.OpenView(userId);

            }
        }

        /// <summary>
        /// The head button on the right panel opens the selected contact's info, after the same
        /// CheckCanInteractive check.
        /// </summary>
        void onBtnHeadClick(GameObject go)
        {
            //检查能否互动
            if (!Singleton<ChatMode>.Instance.CheckCanInteractive())
            {
                return;
            }

            Singleton<OtherInfoView>.Instance.OpenView(curTalkVo.roleId);
        }

        /// <summary>
        /// Accepts the request, asks for the request list again and hides the row. The row stays in
        /// AddFriendList and its id stays in AddFriendRoldId.
        /// </summary>
        void onAgreed(UInt64 RoleId, GameObject go)
        {
            FriendControl.Instance.ReplyFriendAskInfo(RoleId, true);
            FriendControl.Instance.SendRequestForAskListInfo();
            go.SetActive(false);
            AddFriendGrid.Reposition();
        }
        /// <summary>
        /// Refuses every request that has a row, then hides all request and nearby rows. It empties
        /// the caches so the next build can recreate them, clears NewFriend and asks for the
        /// request list again.
        /// </summary>
        void onClearAddFriendList(GameObject go)
        {
            List<UInt64> AddFriendIdList = FriendMode.Instance.AddFriendRoldId;
            foreach (UInt64 item in AddFriendIdList)
            {
                FriendControl.Instance.ReplyFriendAskInfo(item, false);
            }
            foreach (GameObject item in AddFriendList)
            {
                item.SetActive(false);
            }
            foreach (var item in RamdomFriendList)
            {
                item.SetActive(false);
            }
            FriendMode.Instance.askList.Clear();
            AddFriendList.Clear();
            FriendMode.Instance.AddFriendRoldId.Clear();
            FriendMode.Instance.NewFriend = false;
            FriendMode.Instance.RamdomFriendId.Clear();
            FriendControl.Instance.SendRequestForAskListInfo();
        }

        void onRockClick(GameObject go)
        {
            FriendControl.Instance.SendRequestForNearByInfo();
        }

        /// <summary>
        /// Accepts every request that has a row and sends a friend request to every listed nearby
        /// player. It then clears the same state as onClearAddFriendList.
        /// </summary>
        void onAddAllClick(GameObject go)
        {
            List<UInt64> AddFriendRoldIdList = FriendMode.Instance.AddFriendRoldId;
            foreach (UInt64 item in AddFriendRoldIdList)
            {
                FriendControl.Instance.ReplyFriendAskInfo(item, true);
            }
            foreach (GameObject item in AddFriendList)
            {
                item.SetActive(false);
            }
            foreach (UInt64 item in FriendMode.Instance.RamdomFriendId)
            {
                FriendControl.Instance.SendFriendAskInfo(item);
            }
            foreach (GameObject item in RamdomFriendList)
            {
                item.SetActive(false);
            }
            FriendMode.Instance.askList.Clear();

            AddFriendList.Clear();
            FriendMode.Instance.AddFriendRoldId.Clear();
            FriendMode.Instance.NewFriend = false;
            FriendMode.Instance.RamdomFriendId.Clear();
            FriendControl.Instance.SendRequestForAskListInfo();
            RamdomFriendGrid.Reposition();
        }

        void onBtnFriendAccept(GameObject go)
        {
            FriendControl.Instance.ReplyFriendAskInfo(curTalkVo.roleId, true);
        }

        void onBtnFriendRefuse(GameObject go)
        {
            FriendControl.Instance.ReplyFriendAskInfo(curTalkVo.roleId, false);
        }

        void onBtnFriendAddClick(GameObject go)
        {
            FriendControl.Instance.SendFriendAskInfo(curTalkVo.roleId);
        }

        /// <summary>
        /// With a selected contact, the friend is deleted only after the confirmation, which also
        /// clears the selection and panel. With no selection, NowID is deleted at once without
        /// asking.
        /// </summary>
        void onBtnFriendDeleteClick(GameObject go)
        {
            if (curTalkVo != null)
            {
                ConfirmMgr.Instance.ShowSelectOneAlert(string.Format(LanguageManager.GetWord("OtherPropertyView_1900"), curTalkVo.name), ConfirmType.SELECT_ONE, delegate
                {
                    FriendControl.Instance.SendDeleteFriendInfo(curTalkVo.roleId);
                    curTalkVo = null;
                    selectGo.SetActive(false);
                    rightGo.SetActive(false);

                });
            }
            else
            {
                FriendControl.Instance.SendDeleteFriendInfo(NowID);
            }
        }

        /// <summary>
        /// Never opens the flower view for the player's own id. When it opens, this window closes.
        /// </summary>
        void onbtnSendFlower(GameObject go)
        {
            if (curTalkVo != null)
            {
                roleId = curTalkVo.roleId;
            }
            else
            {
                roleId = NowID;
            }
            if (roleId != MeVo.instance.Id)
            {
                Singleton<FlowerView>.Instance.OpenView(roleId);
                if (IsOpened)
                {
                    CloseView();
                }
            }
        }

        /// <summary>
        /// Hides the help view, which shares this window, then shows the header and the message
        /// history for curTalkVo.
        /// </summary>
        private void showRightView()
        {
            if (GameHelpView.Instance.gameObject != null)
            {
                GameHelpView.Instance.gameObject.SetActive(false);
            }
            rightGo.SetActive(true);

            showRightViewRoleInfo();
            ShowMsgs();
        }

        /// <summary>
        /// Fills the right header from curTalkVo. The left bubble template gets the contact's head,
        /// and since showRightView calls this before ShowMsgs the redrawn bubbles carry it. Add
        /// shows unless dataType is 1 or 2, and delete only for 1: dataType 3 shows add and hides
        /// delete.
        /// </summary>
        void showRightViewRoleInfo()
        {
            com.game.Public.UICommon.UIUtils.SetVipSprite(FindInChild<UISprite>("friend/right/vip"), curTalkVo.vip);

            txtName.text = string.Format("[5e4641]{0}[-]", curTalkVo.name);

            txtIntimate.text = string.Format("[8b7560]{0}[-]", LanguageManager.GetWord("PrivateChatView_1100") + string.Format("[5e4641]{0}[-]", curTalkVo.intimate));

            RoleRebornControl.Instance.setLvView(curTalkVo.lvl, rightReborn, rightNoReborn, "[5e4641]");

            headIcon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            headIcon.spriteName = Singleton<RoleMode>.Instance.GetPlayerHeadSpriteName(curTalkVo.job);

            HeadSpriteIcon head = NGUITools.AddMissingComponent<HeadSpriteIcon>(NGUITools.FindChild(msgTemplateLeft, "head/icon"));
            if (head)
            {
                string iconId = Singleton<RoleMode>.Instance.HeadIconCheck(curTalkVo.customIcon);
                head.SetInfo(curTalkVo.roleId, curTalkVo.job, iconId, true);
            }
            byte dataType = curTalkVo.dataType;
            btnFriendAdd.SetActive(dataType != 1 && dataType != 2);
            btnFriendAdd.label.text = LanguageManager.GetWord("PrivateChatView_1500");
            btnFriendDelete.label.text = LanguageManager.GetWord("PrivateChatView_1600");
            btnFriendDelete.SetActive(dataType == 1);
        }

        /// <summary>
        /// With isAddOne false it destroys every bubble and time row, resets the layout, and lays
        /// out the whole history. With isAddOne true it lays out only the last record below the
        /// previous one. The scroll view moves back to local y -34 either way, and the record is
        /// marked read.
        /// </summary>
        private void ShowMsgs(bool isAddOne = false)
        {
            if (!isAddOne)
            {
                for (int i = MsgPannel.transform.childCount - 1; i >= 0; i--)
                {
                        GameObject.Destroy(MsgPannel.transform.GetChild(i).gameObject);
                }
                msgList.Clear();
                lastTime = 0;
                magTotalHeight = 0;
                msgIndex = 0;
                nextPosY = startPosY;
            }

            if (chatScrollView)
            {
                float dy = chatScrollView.transform.localPosition.y;
                chatScrollView.MoveRelative(new Vector3(0, -34 - dy, 0));
            }

            PrivChatVo priv = Singleton<PrivateChatMode>.Instance.findPrivChat(curTalkVo.roleId);
            if (priv == null)
            {
                return;
            }
            Singleton<PrivateChatMode>.Instance.markMsgRead(priv);

            List<PrivChatRecord> contents = new List<PrivChatRecord>();
            if (isAddOne && priv.contentList.Count > 0)
            {
                contents.Add(priv.contentList[priv.contentList.Count - 1]);
            }
            else
            {
                contents = priv.contentList;
            }

            float magHeight = 0;
            foreach (PrivChatRecord info in contents)
            {
                msgIndex++;
                // A time row goes above the first record and above any record more than 300 time
                // units after the last stamp. Each one takes MSG_HEIGTH of space.
                if (lastTime == 0 || info.time - lastTime > 300)
                {
                    GameObject time = NGUITools.AddChild(chatScrollView.gameObject, timeTemplate);
                    time.transform.localPosition = new Vector3(0f, nextPosY, 0f);
                    magTotalHeight += MSG_HEIGTH;
                    nextPosY -= MSG_HEIGTH;
                    lastTime = info.time;
                    time.SetActive(true);
                    time.GetComponent<UILabel>().text = com.game.utils.TimeUtil.GetTimeYyyymmddHhmmss3((uint)lastTime);
                }

                GameObject infoItem;
                if (msgIndex >= msgList.Count)
                {
                    // Own messages clone the right template and others the left. Clicks on the
                    // content go to ChatView.ContentOnClick.
                    infoItem = NGUITools.AddChild(chatScrollView.gameObject, info.isSelf ? msgTemplateRight : msgTemplateLeft);
                    infoItem.transform.Find("content").GetComponent<UIWidgetContainer>().onClick = Singleton<ChatView>.Instance.ContentOnClick;
                    infoItem.name = info.isSelf ? "friend/right" : "friend/left";
                    msgList.Add(infoItem);
                }
                else
                {
                    infoItem = msgList[msgIndex];
                }

                infoItem.gameObject.SetActive(true);
                infoItem.transform.localPosition = new Vector3(info.isSelf ? -nextPosX : nextPosX, nextPosY, 0f);

                Singleton<ChatMode>.Instance.setChatPrivateItem(infoItem, info);

                // Row height is measured from the widget bounds after ChatMode has filled the row,
                // so multi-line messages push the next row further down.
                Bounds bounds = NGUIMath.CalculateRelativeWidgetBounds(infoItem.transform, infoItem.transform);
                magHeight = bounds.size.y;
                magTotalHeight += magHeight;
                nextPosY -= magHeight;
            }

            // When content exceeds the clip height every child shifts up by the overflow, and in
            // append mode by at most the new row's height. Clip 400 and total 460: a redraw shifts
            // by 60, an append of a 30-high row by 30. Scrolling is enabled only when content
            // overflows.
            if (magTotalHeight - MsgPannel.clipRange.w > 0)
            {
                float offY = magTotalHeight - MsgPannel.clipRange.w;
                if (isAddOne && offY > magHeight)
                {
                    offY = magHeight;
                }
                nextPosY += offY;
                for (int i = 0; i < MsgPannel.transform.childCount; i++)
                {
                    Transform tr = MsgPannel.transform.GetChild(i);
                    Vector3 v = tr.localPosition;
                    v.y += offY;
                    tr.localPosition = v;
                }
                chatScrollView.enabled = true;
            }
            else
            {
                chatScrollView.enabled = false;
            }

        }

        /// <summary>
        /// Trimmed empty input just clears the box. Otherwise the text is filtered and sent through
        /// ChatView as chat type 7 to the target set by SetPrivateChatObject. The waiting view
        /// opens with a delay tied to the send button.
        /// </summary>
        void SendMsgOnClick(GameObject go)
        {
            SoundPlayer.GetAudioListener().enabled = true;
            string txt = msgInput.value;
            txt = txt.Trim();
            if (string.Empty == txt)
            {
                msgInput.value = string.Empty;
                return;
            }
            txt = Singleton<ChatView>.Instance.FilterContent(txt);
            Singleton<ChatView>.Instance.sendMessage.sendChatType = 7;
            Singleton<ChatView>.Instance.DoSend(txt, null, 0);
            Singleton<WaitingView>.Instance.DelayOpenView(btn_send);
        }


        /// <summary>
        /// Clearing the search label takes the list out of search mode, just as the back button
        /// does.
        /// </summary>
        private void LimitSpecialChar()
        {
            if (iptSearch.label.text == string.Empty)
            {
                onBtnBackClick(null);
                return;
            }
        }

        /// <summary>
        /// A chosen quick reply replaces the chat input's text.
        /// </summary>
        protected override void OnQuickReply(string reply)
        {
            msgInput.value = reply;
        }

        /// <summary>
        /// Appends / plus the emotion's object name only when the result fits characterLimit. With
        /// 27 characters typed, /12 brings it to 30 and is accepted, while a fourth extra character
        /// would be dropped.
        /// </summary>
        protected override void EmotionOnClick(GameObject go)
        {
            emotionPkgView.SetActive(false);
            string tempExpression = "/" + go.name;
            if ((msgInput.value + tempExpression).Length <= msgInput.characterLimit)
                msgInput.value += tempExpression;
        }

        public override void CloseView()
        {
            base.CloseView();
        }
        /// <summary>
        /// Public path that closes through the base view directly.
        /// </summary>
        public void BaseCloseView()
        {
            base.CloseView();
        }
    }
}
