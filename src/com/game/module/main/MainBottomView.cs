/*
 * Drives the bottom strip of the main game screen: small notice buttons, a voice-record button
 * with a channel picker, a shared pop-up notice panel, an auto-pathing panel with a fly shortcut,
 * and red-dot refreshes for many feature modules. Init finds each widget under "container", wires
 * its handler and hides it. Update polls module singletons at most every two seconds to choose
 * which notice buttons show, and every frame matches the auto-pathing panel to AutoRoad. Module
 * events reach DataUpdated and UpdateRedTips through RegisterUpdateHandler, and FirstCheck runs
 * every red-dot check once after the view opens.
 */
using System;
using System.Collections;
using System.Linq;
using UnityEngine;
using Assets.Scripts.com.game.consts;
using Assets.Scripts.com.game.module.Alchemy;
using Assets.Scripts.com.game.module.Alchemy.Polish;
using Assets.Scripts.com.game.module.Alchemy.Wing;
using Assets.Scripts.com.game.module.Auction;
using Assets.Scripts.com.game.module.BossBook;
using Assets.Scripts.com.game.module.Flower;
using Assets.Scripts.com.game.module.GodnessLight;
using Assets.Scripts.com.game.module.Identify;
using Assets.Scripts.com.game.module.KingWar;
using Assets.Scripts.com.game.module.Love;
using com.game.module.marry;
using Assets.Scripts.com.game.module.Mount;
using Assets.Scripts.com.game.module.RedPacket;
using Assets.Scripts.com.game.module.Role.Fame;
using com.game.vo;
using Com.Game.Module.Activity;
using Com.Game.Module.Bag;
using Com.Game.Module.Charger;
using Com.Game.Module.Chat;
using Com.Game.Module.Closet;
using Com.Game.Module.Friend;
using Com.Game.Module.Guild;
using Com.Game.Module.Maid;
using Com.Game.Module.MPAutomaticKill;
using Com.Game.Module.MysteryShop;
using Com.Game.Module.PVPEntrance;
using Com.Game.Module.Role;
using Com.Game.Module.Soul;
using Com.Game.Module.Spirit;
using Com.Game.Module.TeamCopy;
using Com.Game.Module.Trump;
using Com.Game.Utils;
using com.game.autoroad;
using com.game.Public.Confirm;
using com.game.manager;
using com.game.module.Achievement;
using com.game.module.battle;
using com.game.module.Constellation;
using com.game.module.Experience;
using com.game.module.FightAwake;
using com.game.module.login;
using com.game.module.Mail;
using com.game.module.map;
using com.game.module.Meditation;
using com.game.module.PVPPK;
using com.game.module.RedPacketReplay;
using com.game.module.Relic;
using com.game.module.Team;
using com.game.module.test;
using com.game.Public.Message;
using com.elrinia.bases.controller;
using com.elrinia.bases.display.character;
using com.elrinia.bases.display.controler;
using game.module.Alchemy.Reborn;

namespace com.game.module.main
{
    /// <summary>
    /// Overrides layerType to ViewLayer.NoneLayer. Other code reaches it as
    /// Singleton&lt;MainBottomView&gt;.Instance, which is how Update itself gets to CopyTips.
    /// </summary>
    class MainBottomView : BaseView<MainBottomView>
    {
        #region Field

        private UILabel labelLeftTime;
        private UILabel labelExp;
        private GameObject godnessLight;
        private GameObject loveOnline;
        /// <summary>
        /// Chat channel used for voice recording. Init sets it to World at the end, and only
        /// OnSelectSoundChannel changes it after that. The record button's press handler reads it
        /// at the moment of the press.
        /// </summary>
        private ChatType soundType;

        private Button btn_sysLoveBreak;
        private Button btn_reqLove;
        private Button btn_marry;
        private Button btn_wedding;
        private Button btn_mail;
        private Button btn_flower;
        private Button btn_hongbao;
        private Button btn_gonggao;
        private Button btn_kingwar;
        private Button btn_wabao;
        private Button btn_pkRoomTips;
        private Button btn_meditation;
        private Button btn_mpak;
        private Button btn_team;
        private Button btn_shop;
        private Button btn_GuildRecomend;
        private Button btn_bagNoRock;
        private Button btn_guild;
        private Button btn_paimai;
        private Button btn_temper;
        private UIGrid grid;
        private UITable soundGrid;
        public Button btn_sound1, btn_sound2, btn_sound3, btn_more_sound, btn_sound;

        /// <summary>
        /// _soundBeginView and _soundBeginLabel stay null until Begin is called. Update and the
        /// record press handler pass them straight to ChatView.
        /// </summary>
        private GameObject _soundBeginView;
        private UILabel _soundBeginLabel;
        private GameObject container;
        private GameObject autoRoad;

        /// <summary>
        /// Set once DataUpdated has shown the partner-online popup. Nothing in this class clears
        /// it, so that reminder appears at most once per instance.
        /// </summary>
        private bool hadRemaindLoveOnline = false;
        public Button NewGuildMenber;
        public Button btn_Menu;
        private Button Go_Chat;  //查看当前最新聊天频道
        private Button Go_Huoyue;  //小红点显示活跃度可领奖
        private Button Go_CopyPoint;  //小红点显示可扫荡
        private Button Go_Friend;   //小红点显示特定好友发送来的消息
        private Button Go_GMRecive;  //小红点显示GM回复信息
        private Button Go_Gami;
        private Button Go_hunyanTips;
        private Button Go_MysteryShopTips;  //幻奇珍阁开始时，小红点提示

        /// <summary>
        /// Minimum player level for the notice-button refresh in Update. Below this level the
        /// buttons are not refreshed and keep their last state, which is hidden after Init.
        /// </summary>
        private int TipShowLevel = 20;
        private UILabel copyTips;
        private UISprite copyBg;
        /// <summary>
        /// Target of the last ShowAutoRole call with a nonzero map id. OnFly flies to it, and
        /// Update compares it with AutoRoad's target to decide whether the auto-pathing panel stays
        /// up.
        /// </summary>
        private FlyData _FlyData;
        /// <summary>
        /// Next Time.time at which Update refreshes the notice buttons. Because it starts at 0, the
        /// first Update refreshes immediately.
        /// </summary>
        private float _lastShowTime = 0;

        #endregion

        #region Inherited

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        /// <summary>
        /// Exposed so that other code can show or restyle the copy tip. Update only ever hides it.
        /// </summary>
        public UILabel CopyTips
        {
            get { return copyTips; }
            set { copyTips = value; }
        }

        public UISprite CopyBg
        {
            get { return copyBg; }
            set { copyBg = value; }
        }

        #endregion

        #region Function

        /// <summary>
        /// Widgets are looked up by path under the view's root, so renaming a child in the prefab
        /// breaks the matching FindInChild call here. Each notice button gets its click handler and
        /// is hidden; Update later decides which ones to show.
        /// </summary>
        protected override void Init()
        {
            container = this.FindChild("container");

            godnessLight = this.FindChild("container/godnessLight");
            godnessLight.SetActive(false);

            loveOnline = this.FindChild("container/loveOnline");
            loveOnline.SetActive(false);
            // DataUpdated and OpenNotive reuse this popup for different messages and overwrite the
            // close and chat handlers set here.
            this.FindInChild<Button>("container/loveOnline/btn_close").onClick = delegate { loveOnline.SetActive(false); };
            this.FindInChild<Button>("container/loveOnline/btn_chat").onClick = delegate
            {
                // Requests role info for the partner's loveId, then closes the popup.
                Singleton<ChatMode>.Instance.requestChatRoleInfo(MeVo.instance.loveId);
                loveOnline.SetActive(false);
            };

            labelLeftTime = FindInChild<UILabel>("container/godnessLight/time");
            labelExp = FindInChild<UILabel>("container/godnessLight/exp");
            FindInChild<Button>("container/godnessLight/btnInfo").onClick = delegate
            {
                Singleton<GoddessLightView>.Instance.OpenView();
            };
            //选择语音频道
            btn_more_sound = FindInChild<Button>("container/btn_more_sound");
            // Opens the channel picker. OnMoreSound hides this button while the picker is open,
            // and ResetSoundGrid brings it back.
            btn_more_sound.onClick = OnMoreSound;

            soundGrid = FindInChild<UITable>("container/grid");
            grid = FindInChild<UIGrid>("container/tips");
            copyTips = FindInChild<UILabel>("container/copyTips");
            copyBg = FindInChild<UISprite>("container/copyTips/bg");
            // The copy tip starts hidden. Other code shows it through CopyTips, and Update may
            // hide it again depending on the current map.
            NGUITools.SetActive(copyTips, false);
            NewGuildMenber = FindInChild<Button>("container/tips/GuildTips");
            NewGuildMenber.onClick = NewMenberClick;
            NewGuildMenber.SetActive(false);

            Go_Chat = FindInChild<Button>("container/tips/Go_Chat");
            Go_Chat.onClick = OnGo_ChatClick;
            Go_Chat.SetActive(false);

            Go_MysteryShopTips = FindInChild<Button>("container/tips/MysteryShopTips");
            Go_MysteryShopTips.onClick = OnGo_MysteryShopClick;
            Go_MysteryShopTips.SetActive(false);

            Go_hunyanTips = FindInChild<Button>("container/tips/hunyanTips");
            Go_hunyanTips.onClick = OnGo_hunyanTips;
            Go_hunyanTips.SetActive(false);

            Go_GMRecive = FindInChild<Button>("container/tips/Go_GMrecive");
            Go_GMRecive.onClick = OnGo_GMRecive;
            Go_GMRecive.SetActive(false);

            Go_Friend = FindInChild<Button>("container/tips/Go_Friend");
            Go_Friend.onClick = OnGo_FriendClick;
            Go_Friend.SetActive(false);

            Go_Huoyue = FindInChild<Button>("container/tips/Go_huoyue");
            Go_Huoyue.onClick = OnGo_HuoyueClick;
            Go_Huoyue.SetActive(false);

            Go_Gami = FindInChild<Button>("container/tips/Go_Gami");
            Go_Gami.onClick = OnGo_GamiClick;
            Go_Gami.SetActive(false);

            Go_CopyPoint = FindInChild<Button>("container/tips/Go_CopyPoint");
            Go_CopyPoint.onClick = OnGo_CopyPointClick;
            Go_CopyPoint.SetActive(false);

            btn_Menu = FindInChild<Button>("container/tips/MenuTips");
            btn_Menu.onClick = OnMenuClick;
            btn_Menu.SetActive(false);

            btn_reqLove = FindInChild<Button>("container/tips/reqLoveTips");
            btn_reqLove.onClick = OnReqLoveClick;
            btn_reqLove.SetActive(false);

            btn_marry = FindInChild<Button>("container/tips/marryTips");
            btn_marry.onClick = MarryOnClick;
            btn_marry.SetActive(false);

            btn_wedding = FindInChild<Button>("container/tips/weddingTips");
            btn_wedding.onClick = delegate { Singleton<MarryMode>.Instance.OnMarryWeddingClick(); };
            btn_wedding.SetActive(false);

            btn_mail = FindInChild<Button>("container/tips/mailTips");
            btn_mail.onClick = MailOnClick;
            btn_mail.SetActive(false);

            btn_flower = FindInChild<Button>("container/tips/flowerTips");
            btn_flower.onClick = FlowerOnClick;
            btn_flower.SetActive(false);

            btn_shop = FindInChild<Button>("container/tips/ShopTips");
            btn_shop.onClick = ShopOnClick;
            btn_shop.SetActive(false);

            btn_temper = FindInChild<Button>("container/tips/TemperTips");
            btn_temper.onClick = TemperOnClick;
            btn_temper.SetActive(false);

            btn_hongbao = FindInChild<Button>("container/tips/hongbaoTips");
            btn_hongbao.onClick = HongBaoClick;
            btn_hongbao.SetActive(false);

            btn_gonggao = FindInChild<Button>("container/tips/gonggaoTips");
            btn_gonggao.onClick = GongGaoClick;
            btn_gonggao.SetActive(false);

            btn_kingwar = FindInChild<Button>("container/tips/kingwarTips");
            btn_kingwar.onClick = KingWarClick;
            btn_kingwar.SetActive(false);

            btn_pkRoomTips = FindInChild<Button>("container/tips/pkRoomTips");
            btn_pkRoomTips.onClick = PkRoomClick;
            btn_pkRoomTips.SetActive(false);

            //系统离婚
            btn_sysLoveBreak = FindInChild<Button>("container/tips/sysLoveBreakTips");
            btn_sysLoveBreak.onClick = OnSystemLoveBreakClick;
            btn_sysLoveBreak.SetActive(false);

            btn_meditation = FindInChild<Button>("container/tips/meditationTips");
            btn_meditation.onClick = OnMeditationClick;
            btn_meditation.SetActive(false);

            btn_mpak = FindInChild<Button>("container/tips/mpakTips");
            btn_mpak.onClick = OnMpakClick;
            btn_mpak.SetActive(false);

            btn_team = FindInChild<Button>("container/tips/teamTips");
            btn_team.onClick = OnTeamClick;
            btn_team.SetActive(false);

            btn_guild = FindInChild<Button>("container/tips/guildInviteTips");
            btn_guild.onClick = OnGuildClick;
            btn_guild.SetActive(false);

            btn_GuildRecomend = FindInChild<Button>("container/tips/GuildRecomendTips");
            btn_GuildRecomend.onClick = OnGuildRecomendClick;
            btn_GuildRecomend.SetActive(false);

            btn_bagNoRock = FindInChild<Button>("container/tips/bagNoRockTips");
            btn_bagNoRock.onClick = OnBagNoRockClick;
            btn_bagNoRock.SetActive(false);

            // Opens the small chat panel inside this view's "container/ChatSmallView" node, in its
            // MainView mode.
            Singleton<ChatSmallView>.Instance.OpenView(FindChild("container/ChatSmallView"),
                ChatSmallViewType.MainView);

            //语音按钮

            btn_sound = FindInChild<Button>("container/btn_sound");
            btn_sound1 = FindInChild<Button>("container/grid/btn_sound1");
            btn_sound1.onClick = OnSelectSoundChannel;
            // The lambda reads soundType at press time, so a channel picked after Init applies to
            // the next recording. The begin view and label are still null at this point; Begin
            // sets them later.
            btn_sound.onPress = (go, state) =>
            {
                Singleton<ChatView>.Instance.RecordOnPress(go, state, _soundBeginView, _soundBeginLabel, soundType);
            };

            btn_sound2 = FindInChild<Button>("container/grid/btn_sound2");
            btn_sound2.onClick = OnSelectSoundChannel;
            btn_sound3 = FindInChild<Button>("container/grid/btn_sound3");
            btn_sound3.onClick = OnSelectSoundChannel;
            btn_paimai = FindInChild<Button>("container/ChatSmallView/btn_paimai");
            // The auction button stays hidden until Update checks its open state, using id 199, on
            // the first refresh.
            btn_paimai. SetActive(false);
            btn_paimai.onClick = PaiMaiOnClick;
            
            // Sets the visibility of the team and guild channel buttons for the current state
            // before the first Update runs.
            resetBtnSound();

            //自动寻路状态

            autoRoad = FindChild("container/autoRoad");
            // The fly button flies to the stored _FlyData target. OnFly does nothing if no target
            // has been stored yet.
            NGUITools.FindInChild<UIWidgetContainer>(autoRoad, "fly").onClick = delegate
            {
                OnFly();
            };
            // Sets the fly button's sprite to the icon for item id 100240.
            NGUITools.FindInChild<UISprite>(autoRoad, "fly/fly").SetItemIcon(100240);
            autoRoad.SetActive(false);

            // World is the channel of btn_sound1, which matches the record button's default look.
            soundType = ChatType.World;
        }

        /// <summary>
        /// Maps the clicked picker button to a chat channel. It then copies that button's highlight
        /// and background sprite names onto btn_sound, so the record button shows the chosen
        /// channel. A click from any other object leaves the channel unchanged but still closes the
        /// picker. Example: tapping btn_sound3 sets Guild and gives btn_sound the sprites of
        /// btn_sound3.
        /// </summary>
        private void OnSelectSoundChannel(GameObject go)
        {
            if (go == btn_sound1.gameObject)
            {
                soundType = ChatType.World;
                btn_sound.highLight.spriteName = btn_sound1.highLight.spriteName;
                btn_sound.background.spriteName = btn_sound1.background.spriteName;
            }
            else if (go == btn_sound2.gameObject)
            {
                soundType = ChatType.Team;
                btn_sound.highLight.spriteName = btn_sound2.highLight.spriteName;
                btn_sound.background.spriteName = btn_sound2.background.spriteName;
            }
            else if (go == btn_sound3.gameObject)
            {
                soundType = ChatType.Guild;
                btn_sound.highLight.spriteName = btn_sound3.highLight.spriteName;
                btn_sound.background.spriteName = btn_sound3.background.spriteName;
            }
            ResetSoundGrid();
        }

        /// <summary>
        /// Shows the channel table and lays it out, then hides the more button. It also installs
        /// GlobalUIClick as the global UI click handler, so the next click anywhere closes the
        /// picker.
        /// </summary>
        private void OnMoreSound(GameObject go)
        {
            soundGrid.SetActive(true);
            soundGrid.Reposition();
            go.SetActive(false);
            UICamera.SetUIGlobalClickHandler(GlobalUIClick, false);
        }

        /// <summary>
        /// Acts on the first non-null UI click after the picker opens. It removes itself as the
        /// global handler and closes the picker through a zero-delay vp_Timer instead of closing
        /// inside this callback. A null object leaves both the handler and the picker in place.
        /// </summary>
        private void GlobalUIClick(GameObject go)
        {
            if (go != null)
            {
                vp_Timer.In(0f, delegate()
                {
                    ResetSoundGrid();
                });
                UICamera.SetUIGlobalClickHandler(null, false);
            }
        }

        /// <summary>
        /// Hides the channel table and shows the more button again. It runs after a channel pick
        /// and from the global click handler.
        /// </summary>
        public void ResetSoundGrid()
        {
            soundGrid.SetActive(false);
            btn_more_sound.SetActive(true);
        }

        private void OnFly()
        {
            if (_FlyData != null)
            {
                Singleton<MapControl>.Instance.FlyToMap(_FlyData.mapId, _FlyData.x, _FlyData.y, _FlyData.needRandom, null, false);
            }
        }

        /// <summary>
        /// Shows the auto-pathing panel. A mapId of 0 keeps the previous _FlyData, which lets
        /// Update show the panel again without losing the target. showAutoRoad toggles only the fly
        /// button, not the panel. Nothing happens if autoRoad has not been found. Example:
        /// ShowAutoRole(1001, 30, 40) stores that target, and a later ShowAutoRole(0) shows the
        /// panel for the same target.
        /// </summary>
        public void ShowAutoRole(uint mapId, ushort x = 0, ushort y = 0, bool needRandom = false, bool showAutoRoad = true)
        {
            if (autoRoad == null) return;
            if (mapId != 0) _FlyData = new FlyData()
            {
                mapId = mapId,
                x = x,
                y = y,
                needRandom = needRandom
            };
            autoRoad.SetActive(true);
            // The fly button is looked up again by name on each call. Its visibility follows
            // showAutoRoad even when the panel was already visible.
            NGUITools.FindInChild<UIWidgetContainer>(autoRoad, "fly").SetActive(showAutoRoad);
        }

        public void HideAutoRole()
        {
            autoRoad.SetActive(false);
        }

        /// <summary> 设置启用与禁用 </summary>
        public void SetActive(bool active)
        {
            // Both branches run a 0.5-second fade and a vertical slide between local y -150 and 0,
            // keeping the current x and z. Showing goes from -150 to 0 and hiding reverses it. The
            // container is never deactivated here, so the hidden strip stays in the hierarchy.
            if (active)
            {
                TweenUtils.AddTweenAlphaComponent(container, 0.0f, 1.0f, 0.5f, true);
                Vector3 pos = container.transform.localPosition;
                TweenUtils.AddTweenPositionComponent(container, new Vector3(pos.x, -150, pos.z), new Vector3(pos.x, 0, pos.z), 0.5f, true);

            }
            else
            {
                TweenUtils.AddTweenAlphaComponent(container, 1, 0, 0.5f, true);
                Vector3 pos = container.transform.localPosition;
                TweenUtils.AddTweenPositionComponent(container, new Vector3(pos.x, 0, pos.z), new Vector3(pos.x, -150, pos.z), 0.5f, true);
            }
        }

        private void PaiMaiOnClick(GameObject go)
        {
            // Closes the other open views first, then opens the auction view with argument 1.
            ViewManager.CloseAllView(false);
            Singleton<AuctionView>.Instance.OpenView(1);
        }

        /// <summary>
        /// Voice-recording feedback updates every frame. The notice-button block runs at most once
        /// every two seconds: a refresh at Time.time 10.3 schedules the next one for after 12.3.
        /// The auto-pathing block at the end also runs every frame.
        /// </summary>
        public override void Update()
        {
            Singleton<ChatView>.Instance.SoundUpdate(_soundBeginView, _soundBeginLabel);
            if (Time.time > _lastShowTime)
            {
                _lastShowTime = Time.time + 2;
                // The auction button's visibility does not depend on TipShowLevel. It follows open
                // state 199 on each refresh.
                btn_paimai.SetActive(OpenLevelLimitManager.CheckOpenState(199, false));
                // Below TipShowLevel none of the buttons that follow are refreshed, and the copy
                // tip is not hidden here.
                if (MeVo.instance.Level >= TipShowLevel)
                {
                    btn_pkRoomTips.SetActive(Singleton<PVPPKMode>.Instance.ShowTips);
                    btn_reqLove.SetActive(Singleton<LoveMode>.Instance.IsShowIcon);
                    btn_marry.SetActive(Singleton<MarryMode>.Instance.IsShowRequestTips);
                    btn_wedding.SetActive(Singleton<MarryMode>.Instance.ShowWeddingBtn);
                    btn_mail.SetActive(Singleton<MailMode>.Instance.ShowMainViewSmallIconTips);
                    #region 活动图标
                    // The menu tip is forced hidden on every refresh, so activating it elsewhere
                    // lasts only until the next refresh.
                    btn_Menu.SetActive(false);
                    #endregion

                    //红药、冰砂、魔晶
                    btn_shop.SetActive(!Singleton<GoodsMode>.Instance.EnoughRedMedcine ||
                                       !Singleton<GoodsMode>.Instance.enoughTrumpMedcine ||
                                       !Singleton<GoodsMode>.Instance.EnoughBlueMedcine);
                    // The flower and red-packet tips follow their modules' flags directly. The
                    // notice tip below shows only while LogInNum is 3 or less and ActivityMode
                    // allows it. The king-war tip shows only when the finals result lists at least
                    // one server role. The shop tip above shows when any one of the three medicine
                    // checks reports not enough.
                    btn_flower.SetActive(Singleton<FlowerMode>.Instance.ShowMainViewTips);
                    //红包
                    btn_hongbao.SetActive(Singleton<RedPacketMode>.Instance.ShowMainViewTips);
                    //公告
                    btn_gonggao.SetActive(Singleton<LoginMode>.Instance.LogInNum <= 3 &&
                                          Singleton<ActivityMode>.Instance.ShowGongGaoTips);
                    //王者战
                    btn_kingwar.SetActive((Singleton<KingWarMode>.Instance.FinalsResult.serverRoles.Count > 0));
                    //系统离婚
                    btn_sysLoveBreak.SetActive(Singleton<LoveControl>.Instance.ShowLoveBreakTips);
                    btn_meditation.SetActive(Singleton<MeditationMode>.Instance.ShowTips);
                    //Mpak
                    btn_mpak.SetActive(Singleton<MPAutomaticKillMode>.Instance.BeInvite);
                    btn_team.SetActive(Singleton<TeamMode>.Instance.ShowIvite);
                    btn_guild.SetActive(Singleton<GuildMode>.Instance.ShowIvite);
                    NewGuildMenber.SetActive(Singleton<GuildMode>.Instance.isShowGuildNewMenber);
                    btn_GuildRecomend.SetActive(Singleton<GuildMode>.Instance.ShowGuildRecomend);
                    btn_bagNoRock.SetActive(Singleton<GoodsMode>.Instance.ShowBagNoRock);
                    //GM助手
                    Go_GMRecive.SetActive(Singleton<PrivateChatMode>.Instance.HasGetGmMessage && !Singleton<GameHelpView>.Instance.IsOpened);
                    Go_hunyanTips.SetActive(Singleton<MarryMode>.Instance.isShowhunyanTips);
                    // The activity tip needs both the module's red flag and open state 60.
                    Go_Huoyue.SetActive(Singleton<ExperienceMode>.Instance.isShowRedTips && OpenLevelLimitManager.CheckOpenState(60, false));
                    Go_Chat.SetActive(Singleton<PrivateChatMode>.Instance.isShowPrivateChat);
                    Go_Friend.SetActive(Singleton<Com.Game.Module.Friend.FriendMode>.Instance.isShowBubble_NewFriend);
                    Go_MysteryShopTips.SetActive(Singleton<MysteryShopMode>.Instance.isActivityOpen);

                    // Lays out the tips grid again after the visibility changes above, then
                    // updates the voice channel buttons.
                    grid.Reposition();
                    resetBtnSound();

                    // Applies only on maps whose type is neither 2 nor 5 and outside the battle
                    // state flag. There the copy tip is hidden unless the map is a guild siege map
                    // with strategy text, or a marry map. Example: a guild siege map with an empty
                    // strategy string hides the tip.
                    if (MapParser.Instance.MapVo.type != 2 && MapParser.Instance.MapVo.type != 5 &&
                        !BattleView.Instance.isInStateFlag)
                    {
                        bool keepCopyTips = (MapParser.Instance.IsGuildSiege && MapParser.Instance.MapVo.strategy.Length > 0) ||
                                            MapParser.Instance.IsMarryMap;
                        if (!keepCopyTips)
                        {
                            NGUITools.SetActive(Singleton<MainBottomView>.Instance.CopyTips, false);
                        }
                    }
                }
            }
            // The panel stays up only while AutoRoad is moving, half-automatic battle mode is off,
            // a fly target exists, and AutoRoad is still heading for that same map and point. In
            // every other case the panel is hidden. The activeInHierarchy check skips HideAutoRole
            // when the panel is already hidden.
            if (autoRoad)
            {
                if (AutoRoad.intance.isRoading && !Singleton<BattleMode>.Instance.IsHalfAutoSystem && _FlyData != null)
                {
                    if (AutoRoad.intance.IsTargetPoint(_FlyData.mapId, _FlyData.x, _FlyData.y))
                    {
                        // mapId 0 keeps the stored target, and the default showAutoRoad of true
                        // also shows the fly button.
                        ShowAutoRole(0);
                    }
                    else
                    {
                        HideAutoRole();//如果没有做飞行的话
                    }
                }
                else
                {
                    if (autoRoad.activeInHierarchy)
                    {
                        HideAutoRole();
                    }
                }
            }
        }

        public void Clean()
        {
            // Only lays out the tips grid again and touches no other state.
            grid.Reposition();
        }

        /// <summary>
        /// The team voice channel shows when any of three sources reports a team: a TeamCopy team
        /// id above 0, a RedPacketReplay room, or a non-null MyTeamInfo. The guild channel shows
        /// when guildId is nonzero. The table is laid out again only when one of the two buttons
        /// actually changes visibility, so the call each refresh costs nothing otherwise.
        /// </summary>
        private void resetBtnSound()
        {
            bool repos = false;
            bool hasTeam = Singleton<TeamCopyMode>.Instance.TeamInfo.teamId > 0 * 1 || Singleton<RedPacketReplayMode>.Instance.IsInRoom() || Singleton<TeamMode>.Instance.MyTeamInfo != null;
            if (btn_sound2.gameObject.activeSelf != hasTeam)
            {
                btn_sound2.SetActive(hasTeam);
                repos = true;
            }
            bool hasGuild = MeVo.instance.guildId != 0;
            if (btn_sound3.gameObject.activeSelf != hasGuild)
            {
                btn_sound3.SetActive(hasGuild);
                repos = true;
            }
            if (repos) soundGrid.Reposition();
        }

        /// <summary>
        /// Compares sender by reference with each module singleton, then compares code with that
        /// module's check constant. Only the matching module's red-dot setters run. Senders without
        /// a branch here, such as RoleMode, which is also subscribed, have no effect.
        /// </summary>
        public void UpdateRedTips(System.Object sender, int code)
        {
            if (sender == Singleton<AlchemyMode>.Instance)
            {
                // The full alchemy check refreshes rune and soul tips as well as refine and
                // strengthen. Polish has its own code in the next branch.
                if (code == AlchemyMode.CHECK_RED_POINT_ALL)
                {
                    Singleton<AlchemyMode>.Instance.SetRedTipsInRefine();
                    Singleton<RuneMode>.Instance.SetRedTips();
                    Singleton<SoulMode>.Instance.SetRedTips();
                    Singleton<AlchemyMode>.Instance.SetRedTipsInStren();
                }
                else if (code == AlchemyMode.CHECK_POLISH_RED_POINT)
                {
                    Singleton<PolishMode>.Instance.SetRedTips();
                }
            }
            else if (sender == Singleton<SkillMode>.Instance)
            {
                if (code == SkillMode.CHECK_SKILL_RED_POINT)
                {
                    Singleton<SkillMode>.Instance.SetRedTips();
                    Singleton<SkillMode>.Instance.SetCanReft();
                }
            }
            else if (sender == Singleton<FameModel>.Instance)
            {
                if (code == FameModel.CHECK_FAME_RED_POINT)
                {
                    Singleton<FameModel>.Instance.SetRedTips();
                }
            }
            else if (sender == Singleton<WingMode>.Instance)
            {
                if (code == WingMode.CHECK_WING_RED_POINT)
                {
                    Singleton<WingMode>.Instance.SetRedTips();
                }
            }
            else if (sender == Singleton<AchievementMode>.Instance)
            {
                if (code == AchievementMode.CHECK_ACHIEVEMENT_RED_POINT)
                {
                    Singleton<AchievementMode>.Instance.SetRedTips();
                }
            }
            else if (sender == Singleton<SpiritMode>.Instance)
            {
                if (code == SpiritMode.CHECK_SPIRIT_RED_TIPS)
                {
                    Singleton<SpiritMode>.Instance.SetRedTips();
                }
            }
            else if (sender == Singleton<MaidMode>.Instance)
            {
                if (code == MaidMode.CHECK_Maid_RED_TIPS)
                {
                    Singleton<MaidMode>.Instance.SetRedTips();
                }
            }
            else if (sender == Singleton<RelicMode>.Instance)
            {
                if (code == RelicMode.UPDATE_RELIC_RED_TIPS)
                {
                    Singleton<RelicMode>.Instance.SetRelicRedTips();
                }
            }
            else if (sender == Singleton<ChargerMode>.Instance)
            {

                // Unlike the other branches, the charger code is compared with a member read
                // through the ChargerMode instance rather than a static constant.
                if (code == Singleton<ChargerMode>.Instance.UPDATE_CHARGER_RED_POINT)
                {
                    Singleton<ChargerMode>.Instance.SetChargerRedTips();
                }
            }
            else if (sender == Singleton<ClosetMode>.Instance)
            {
                if (code == ClosetMode.CHECK_RED_POINT)
                {
                    // Passes false to SetRedTips, the same argument FirstCheck uses.
                    Singleton<ClosetMode>.Instance.SetRedTips(false) ;
                }
            }
            else if (sender == Singleton<TrumpMode>.Instance)
            {
                //战魂结晶
                if( code == TrumpMode.CHECK_TRUMP_RED_POINT )
                {
                    //避免第一次红点闪烁
                    vp_Timer.In( 1.5f, delegate()
                    {
                        // Each CHECK_TRUMP_RED_POINT event schedules its own timer, so a burst of
                        // events runs this setter once per event, each 1.5 seconds after it
                        // arrived.
                        Singleton<TrumpMode>.Instance.SetRedTips();
                    } );
                }
                else if( code == TrumpMode.CHECK_TRUMP_ACTIVE_RED_POINT )
                {
                    //避免第一次红点闪烁
                    vp_Timer.In( 1.0f, delegate()
                    {
                        Singleton<TrumpMode>.Instance.SetCanActiveRedTips();
                    } );
                    
                }
            }
            else if (sender == Singleton<FightAwakeMode>.Instance)
            {
                if (code == FightAwakeMode.CHECK_FIGHT_AWAKE_RED_POIINT)
                {
                    Singleton<FightAwakeMode>.Instance.SetRedTips();
                }
            }
            else if (sender == Singleton<MountMode>.Instance)
            {
                if (code == MountMode.CHECK_MOUNT_RED_POINT)
                {
                    Singleton<MountMode>.Instance.SetRedTips();
                }
            }
            else if (sender == Singleton<BossBookMode>.Instance)
            {
                if (code == BossBookMode.CHECK_RED_POINT)
                {
                    Singleton<BossBookMode>.Instance.SetRedTips();
                }
            }
            else if (sender == Singleton<IdentifyMode>.Instance)
            {
                // The identify check refreshes RebornMode's red tips, not IdentifyMode's.
                if(code == IdentifyMode.CHECK_IDENTIFY_ALL_RED_POINT )
                {
                    Singleton<RebornMode>.Instance.SetRedTips();
                }
            }
        }

        /// <summary>
        /// Each subscription here has a matching removal in CancelUpdateHandler. Adding a module to
        /// one list and not the other leaves a handler attached after cancel. RoleMode feeds both
        /// DataUpdated and UpdateRedTips.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<MarryMode>.Instance.dataUpdated += DataUpdated;
            Singleton<RoleMode>.Instance.dataUpdated += DataUpdated;

            Singleton<AlchemyMode>.Instance.dataUpdated += UpdateRedTips;
            Singleton<SkillMode>.Instance.dataUpdated += UpdateRedTips;
            Singleton<ChargerMode>.Instance.dataUpdated += UpdateRedTips;
            Singleton<AchievementMode>.Instance.dataUpdated += UpdateRedTips;
            Singleton<RoleMode>.Instance.dataUpdated += UpdateRedTips;
            Singleton<TrumpMode>.Instance.dataUpdated += UpdateRedTips;
            Singleton<MountMode>.Instance.dataUpdated += UpdateRedTips;
            Singleton<FightAwakeMode>.Instance.dataUpdated += UpdateRedTips;
            Singleton<BossBookMode>.Instance.dataUpdated += UpdateRedTips;
            Singleton<IdentifyMode>.Instance.dataUpdated += UpdateRedTips;
            Singleton<WingMode>.Instance.dataUpdated += UpdateRedTips;
            Singleton<SpiritMode>.Instance.dataUpdated += UpdateRedTips;
            Singleton<MaidMode>.Instance.dataUpdated += UpdateRedTips;
            Singleton<RelicMode>.Instance.dataUpdated += UpdateRedTips;
            Singleton<ClosetMode>.Instance.dataUpdated += UpdateRedTips;
        }

        public override void CancelUpdateHandler()
        {
            // Removes exactly the handlers that RegisterUpdateHandler added, in the same order.
            Singleton<MarryMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<RoleMode>.Instance.dataUpdated -= DataUpdated;

            Singleton<AlchemyMode>.Instance.dataUpdated -= UpdateRedTips;
            Singleton<SkillMode>.Instance.dataUpdated -= UpdateRedTips;
            Singleton<ChargerMode>.Instance.dataUpdated -= UpdateRedTips;
            Singleton<AchievementMode>.Instance.dataUpdated -= UpdateRedTips;
            Singleton<RoleMode>.Instance.dataUpdated -= UpdateRedTips;
            Singleton<TrumpMode>.Instance.dataUpdated -= UpdateRedTips;
            Singleton<MountMode>.Instance.dataUpdated -= UpdateRedTips;
            Singleton<FightAwakeMode>.Instance.dataUpdated -= UpdateRedTips;
            Singleton<BossBookMode>.Instance.dataUpdated -= UpdateRedTips;
            Singleton<IdentifyMode>.Instance.dataUpdated -= UpdateRedTips;
            Singleton<WingMode>.Instance.dataUpdated -= UpdateRedTips;
            Singleton<SpiritMode>.Instance.dataUpdated -= UpdateRedTips;
            Singleton<MaidMode>.Instance.dataUpdated -= UpdateRedTips;
            Singleton<RelicMode>.Instance.dataUpdated -= UpdateRedTips;
            Singleton<ClosetMode>.Instance.dataUpdated -= UpdateRedTips;
        }

        protected override void HandleAfterOpenView()
        {
            // Red dots are computed once when the view opens. After that, UpdateRedTips handles
            // the module events.
            FirstCheck();
        }

        /// <summary>
        /// Calls every module's red-dot setter once. This covers the UpdateRedTips modules plus
        /// Constellation, closet activation, equipment change and the friend update. Polish and the
        /// second trump check run here without delay, while UpdateRedTips delays them. Near the end
        /// it asks RoleMode to dispatch CHECK_RED_TIPS.
        /// </summary>
        public void FirstCheck()
        {
            Singleton<AlchemyMode>.Instance.SetRedTipsInRefine();
            Singleton<RuneMode>.Instance.SetRedTips();
            Singleton<PolishMode>.Instance.SetRedTips();
            Singleton<SoulMode>.Instance.SetRedTips();
            Singleton<AlchemyMode>.Instance.SetRedTipsInStren();
            Singleton<SkillMode>.Instance.SetRedTips();
            Singleton<SkillMode>.Instance.SetCanReft();
            Singleton<AchievementMode>.Instance.SetRedTips();
            Singleton<ClosetMode>.Instance.SetClosetActiveRedTips();
            Singleton<ClosetMode>.Instance.SetRedTips(false);
            Singleton<SpiritMode>.Instance.SetRedTips();
            Singleton<MaidMode>.Instance.SetRedTips();
            Singleton<WingMode>.Instance.SetRedTips();
            Singleton<ConstellationMode>.Instance.SetRedTips();
            Singleton<TrumpMode>.Instance.SetRedTips();
            Singleton<TrumpMode>.Instance.SetCanActiveRedTips();
            Singleton<FightAwakeMode>.Instance.SetRedTips();
            Singleton<RelicMode>.Instance.SetRelicRedTips();
            Singleton<MountMode>.Instance.SetRedTips();
            Singleton<BossBookMode>.Instance.SetRedTips();
            Singleton<RebornMode>.Instance.SetRedTips();
            Singleton<FameModel>.Instance.SetRedTips();
            Singleton<GoodsMode>.Instance.SetCanChangeEquipRedTips();

            Singleton<RoleMode>.Instance.DataUpdate(RoleMode.CHECK_RED_TIPS);//派生红点处理
            Singleton<FriendMode>.Instance.UpdateFriendHhhd();
        }

        /// <summary>
        /// Reacts only to MarryMode code 21. When the partner is online and no reminder has been
        /// shown yet, it fills the shared popup with the partner's call name and name, wrapped in
        /// NGUI colour markup. It also points the popup's buttons back at partner chat, because
        /// OpenNotive may have reassigned them.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            if (sender == Singleton<MarryMode>.Instance)
            {
                if (code == 21)
                {
                    if (MeVo.instance.loveOnline && !hadRemaindLoveOnline)
                    {
                        loveOnline.SetActive(true);
                        string loveText = string.Format(LanguageManager.GetWord("MainBottomView_100"), Singleton<LoveMode>.Instance.GetLoveCallName(MeVo.instance.loveState), "[5769ec]" + MeVo.instance.loveName + "[-]");
                        NGUITools.FindInChild<UILabel>(loveOnline, "txt").text = loveText;
                        this.FindInChild<Button>("container/loveOnline/btn_close").onClick = delegate { loveOnline.SetActive(false); };
                        this.FindInChild<Button>("container/loveOnline/btn_chat").onClick = delegate
                        {
                            Singleton<ChatMode>.Instance.requestChatRoleInfo(MeVo.instance.loveId);
                            loveOnline.SetActive(false);
                        };
                        // Restores the chat button's label, which OpenNotive replaces with its own
                        // text.
                        this.FindInChild<Button>("container/loveOnline/btn_chat").label.text = LanguageManager.GetWord("MainBottomView_300");
                        hadRemaindLoveOnline = true;
                    }
                }
            }
        }

        /// <summary>
        /// 传送
        /// </summary>
        public void OpenNotive(string str, uint mapId, uint posX, uint posY, uint npcId = 0)
        {
            // Reuses the partner popup as a teleport notice. On the same map, the action button
            // stops walking, places the player at the scaled grid position, moves the camera, and
            // calls AutoOpen after one second. On another map, it stores npcId on ChatMode and
            // changes scene to mapId at (posX, posY). Either way the popup closes after 15 seconds
            // unless clicked first.
            loveOnline.SetActive(true);
            NGUITools.FindInChild<UILabel>(loveOnline, "txt").text = str;
            this.FindInChild<Button>("container/loveOnline/btn_close").onClick = delegate { loveOnline.SetActive(false); };
            this.FindInChild<Button>("container/loveOnline/btn_chat").onClick = delegate
            {
                if (MapParser.Instance.MapId == mapId)
                {
                    loveOnline.SetActive(false);
                    MeVo.instance.Controller.StopWalk(true);
                    // Each grid coordinate is offset by half a unit and scaled by 0.62225395. For
                    // example, posY 10 gives 10.5 × 0.62225395 ≈ 6.534. Y and X are set before Pos
                    // so that Pos receives the new values.
                    MeVo.instance.Y = (posY + 0.5f) * 0.62225395f;
                    MeVo.instance.X = (posX + 0.5f) * 0.62225395f;
                    AppMap.Instance.me.Pos(MeVo.instance.X, MeVo.instance.Y);

                    // Moves the camera transform straight to the player object's new position
                    // after the jump.
                    Singleton<MapControl>.Instance.MyCamera.MeTransform.position = AppMap.Instance.me.GoBase.transform.position;
                    vp_Timer.In(1.0f, () =>
                    {
                        // AutoOpen runs one second later, and only finds the NPC if it is within 1
                        // unit of the player by then.
                        AutoOpen(npcId);
                    });
                }
                else
                {
                    // The NPC id is stored on ChatMode before the scene change; this class never
                    // reads it back.
                    Singleton<ChatMode>.Instance.NoticeNpcId = npcId;
                    Singleton<MapMode>.Instance.changeScene(mapId, false, posX, posY);
                    loveOnline.SetActive(false);
                }
            };
            this.FindInChild<Button>("container/loveOnline/btn_chat").label.text = LanguageManager.GetWord("MainBottomView_400");
            // Pending CloseLoveOnLine timers are cancelled first, so a second notice gets a full
            // 15 seconds instead of closing on the first notice's timer.
            vp_Timer.CancelAll("CloseLoveOnLine");
            vp_Timer.In(15, CloseLoveOnLine);
        }

        private void AutoOpen(uint npcId)
        {
            // Keeps server NPCs that have the given id and are within distance 1 of the player,
            // then simulates a click on the first one. With no match nothing happens.
            var list = AppMap.Instance.serverNpcList.Where(
                    i =>
                        i.GetMeVoByType<NpcVo>().NpcId == npcId &&
                        Vector3.Distance(i.GoBase.transform.position, AppMap.Instance.me.GoBase.transform.position) <=
                        1f).ToList();
            if (list.Count != 0)
            {
                ServerNpcDisplay serverNpcDisplay = list[0];
                ClickEventHandler.hitCallback(serverNpcDisplay);
            }
        }

        private void CloseLoveOnLine()
        {
            // Guards against a missing popup, because the close runs from a timer up to 15 seconds
            // later.
            if (loveOnline != null)
            {
                loveOnline.SetActive(false);
            }
        }

        private void OnMpakClick(GameObject go)
        {
            // BeInvite is cleared before the dialog shows, so the invite tip hides on the next
            // refresh whatever the player answers.
            Singleton<MPAutomaticKillMode>.Instance.BeInvite = false;
            var message =string.Format( LanguageManager.GetWord("MainBottomView_500"), Singleton<MPAutomaticKillMode>.Instance.inviteName);
            ConfirmMgr.Instance.ShowOkCancelAlert(message, "OK_CANCEL", () =>
                {
                    Singleton<MPAutomaticKillControl>.Instance.SendEnter();
                });
        }

        private void NewMenberClick(GameObject go)
        {
            // Both alert buttons clear isShowGuildNewMenber, so the tip disappears on the next
            // refresh either way. Only the OK button opens the guild view.
            ConfirmMgr.Instance.ShowCommonAlert(LanguageManager.GetWord("MainBottomView_600"), "GuildNewMenberTips", OnNewMenOkClick, LanguageManager.GetWord("MainBottomView_700"), OnNewMenCloseClick, LanguageManager.GetWord("MainBottomView_800"));
        }

        private void OnNewMenOkClick()
        {
            // Sets the member tab and MenberPanalID 2 before opening the guild view.
            Singleton<GuildView>.Instance.toggleIndex = GuildView.ToggleIndex.IndexMember;
            Singleton<GuildMode>.Instance.isShowGuildNewMenber = false;
            Singleton<GuildMode>.Instance.MenberPanalID = 2;
            Singleton<GuildView>.Instance.OpenView();
        }
        private void OnNewMenCloseClick()
        {
            Singleton<GuildMode>.Instance.isShowGuildNewMenber = false;
        }

        private void OnGo_ChatClick(GameObject go)
        {
            Singleton<FriendView>.Instance.OpenView();
        }

        /// <summary>
        /// 新增 幻奇珍阁
        /// </summary>
        /// <param name="go"></param>
        private void OnGo_MysteryShopClick(GameObject go)
        {
            Singleton<MysteryShopView>.Instance.OpenView();
        }


        private void OnGo_hunyanTips(GameObject go)
        {
            // Confirm flies to the NPC through hunyanTipsEvent, and cancel only clears the flag.
            // Both paths hide the button at once instead of waiting for the next refresh.
            ConfirmMgr.Instance.ShowCommonAlert(LanguageManager.GetWord("MainBottomView_900") + MeVo.instance.loveName + LanguageManager.GetWord("MainBottomView_1000"), "OK_CANCEL", hunyanTipsEvent, LanguageManager.GetWord("MainBottomView_1100"),
                () =>
                {
                    Singleton<MarryMode>.Instance.isShowhunyanTips = false;
                    Go_hunyanTips.gameObject.SetActive(false);
                }
                , LanguageManager.GetWord("MainBottomView_1200"));
        }
        void hunyanTipsEvent()
        {
            // Looks up the data for NPC 102013 and records it as the map fly target with function
            // type JIU_GUAN_CHA_ZHAO. It then flies to that NPC's map at (60, 85) with the last
            // argument true, unlike OnFly.
            var npcvo = BaseDataMgr.instance.GetNpcVoById(102013);
            Singleton<MapMode>.Instance.mapFlyVo = new MapFlyVo((uint)npcvo.npcId,
                   npcvo.mapid, 0, 0, (uint)(NpcFuncType.JIU_GUAN_CHA_ZHAO));
            Singleton<MapControl>.Instance.FlyToMap(npcvo.mapid, 60, 85, false, null, true);
            Singleton<MarryMode>.Instance.isShowhunyanTips = false;
            Go_hunyanTips.gameObject.SetActive(false);
        }

        private void OnGo_GMRecive(GameObject go)
        {
            Singleton<GameHelpView>.Instance.OpenView();
        }

        private void OnGo_FriendClick(GameObject go)
        {
            // Returns early while the friend menu's open state fails. Passing true as the second
            // argument is also what OnGo_CopyPointClick does, unlike the silent checks in Update.
            if(!OpenLevelLimitManager.CheckOpenState((int)BianQian.Param.MENU_FRIEND,true))
            {
                return;
            }
            Singleton<FriendView>.Instance.BaseOpenNewFriendView(); 
        }

        private void OnNewMessageAgree()
        {
            Singleton<FriendView>.Instance.OpenView();
            Singleton<FriendMode>.Instance.NewMessage = false;
        }

        private void OnNewMessageClose()
        {
            Singleton<FriendMode>.Instance.NewMessage = false;
        }

        private void OnGo_GamiClick(GameObject go)
        {
        }

        private void OnGo_HuoyueClick(GameObject go)
        {
            Singleton<ExperienceView>.Instance.OpenView(ExperienceViewType.RCHD);
        }

        private void OnGo_CopyPointClick(GameObject go)
        {
            // Opens experience item 280 only when open state 280 passes.
            if (OpenLevelLimitManager.CheckOpenState(280, true))
            {
                Singleton<ExperienceMode>.Instance.OpenExperieItem(280);
            }
        }

        private void OnGuildRecomendClick(GameObject go)
        {
            // The recommendation message is cleared after every click, so a second click opens
            // nothing until GuildMode sets a new one.
            if (Singleton<GuildMode>.Instance.GuildRecomendmsg != null)
            {
                Singleton<GuildRecomendTipsView>.Instance.OpenView(Singleton<GuildMode>.Instance.GuildRecomendmsg);
            }
            Singleton<GuildMode>.Instance.GuildRecomendmsg = null;
        }

        private void OnBagNoRockClick(GameObject go)
        {
            Singleton<BagTipsView>.Instance.OpenViewTip();
        }

        private void OnTeamClick(GameObject go)
        {
            // Pending team invites take priority; with none, the applied list opens instead.
            if (Singleton<TeamMode>.Instance.InviteList.Count > 0)
            {
                Singleton<TeamBeInviteView>.Instance.OpenView();
            }
            else
            {
                Singleton<TeamAppliedListView>.Instance.OpenView();
            }
        }

        private void OnGuildClick(GameObject go)
        {
            // With no pending guild invites the click does nothing.
            if (Singleton<GuildMode>.Instance.GuildInviteList.Count > 0)
            {
                Singleton<GuildBeInviteView>.Instance.OpenView();
            }
        }

        private void OnMeditationClick(GameObject go)
        {
            Singleton<MeditationView>.Instance.OpenView();
        }

        private void OnSystemLoveBreakClick(GameObject go)
        {
            Singleton<LoveControl>.Instance.SystemLoveBreak();
        }

        private void OnReqLoveClick(GameObject go)
        {
            Singleton<LoveMode>.Instance.ShowLoveReq();
        }

        private void OnMenuClick(GameObject go)
        {
        }

        private void MarryOnClick(GameObject go)
        {
            Singleton<MarryMode>.Instance.ShowReplyRequestView();
        }

        private void MailOnClick(GameObject go)
        {
            // Closes the other views, then runs UI guide 17.
            ViewManager.CloseAllView(false);
            UIGuideConst.openByUIGuideID(17);
        }

        private void FlowerOnClick(GameObject go)
        {
            ViewManager.CloseAllView(false);
            // Closes the other views before opening the flower alert with true.
            Singleton<FlowerAlertView>.Instance.OpenView(true);
        }

        private void AutoGotoShop()
        {
            // Casts the player's AI controller to MeAiController and turns half-automatic AI off
            // if it is on. It then starts the walk to the shop through a coroutine.
            MeAiController AIController = AppMap.Instance.me.Controller.AiController as MeAiController;
            if (AIController.isHalfAi)
            {
                AIController.SetHalfAi(false);
            }
            CoroutineManager.StartCoroutine(StartGotoShop());
        }

        IEnumerator StartGotoShop()
        {
            // Waits half a second after AutoGotoShop before AutoRoad starts pathing.
            yield return new WaitForSeconds(0.5f);
            AutoRoad.intance.MoveToNpc(100017, true);//Npc的ID=100017
        }

        private void OpenShopView()
        {
            UIGuideConst.openByUIGuideID2(284);
        }

        private void ShopOnClick(GameObject go)
        {
            // Builds the list of lacking items joined by a full-width comma, skipping any item
            // that is sufficient. Example: lacking red and blue but not trump gives the red text,
            // a comma, then the blue text. The alert offers VipBuy for a remote purchase and
            // AutoGotoShop for returning to town.
            string lackItems = string.Empty;
            if (!Singleton<GoodsMode>.Instance.EnoughRedMedcine) lackItems += LanguageManager.GetWord("MainBottomView_1600");
            if (!Singleton<GoodsMode>.Instance.enoughTrumpMedcine)
            {
                if (lackItems != string.Empty) lackItems += "，";
                lackItems += LanguageManager.GetWord("MainBottomView_1700");
            }
            if (!Singleton<GoodsMode>.Instance.EnoughBlueMedcine)
            {
                if (lackItems != string.Empty) lackItems += "，";
                lackItems += LanguageManager.GetWord("MainBottomView_1800");
            }
            ConfirmMgr.Instance.ShowCommonAlert(string.Format(LanguageManager.GetWord("MainBottomView_200"), lackItems), string.Empty, VipBuy, "远程购买", AutoGotoShop, "回城购买");
        }

        private void TemperOnClick(GameObject go)
        {
            // Sets the temper navigation entry before opening the alchemy view.
            Singleton<Assets.Scripts.com.game.module.Alchemy.AlchemyView>.Instance.currentClickNavID = Assets.Scripts.com.game.module.Alchemy.AlchemyView.NAVIGATION_TYPE.NAV_Temper;
            Singleton<Assets.Scripts.com.game.module.Alchemy.AlchemyView>.Instance.OpenView();
        }

        private void VipBuy()
        {
            // Outside TW_CHECK mode, a player with VIP below 2 gets an alert whose confirm opens
            // the mall on its pay-only page. At VIP 2 or above, or in TW_CHECK mode, UI guide 284
            // opens directly. Example: VIP 1 outside TW_CHECK sees the alert.
            if (GameConfig.FuncMode != FUNCTION_MODE.TW_CHECK)
            {
                if (MeVo.instance.vip < 2)
                {
                    ConfirmMgr.Instance.ShowCommonAlert(LanguageManager.GetWord("MainBottomView_1900") + "("+ LanguageManager.GetWord("MainBottomView_2000") + ")", "BUY_VIGOUR", () =>
                       {
                           Singleton<com.game.module.Mall.MallMainView>.Instance.OpenView(com.game.module.Mall.MallMainView.OpenType.onlyPay);
                       }, LanguageManager.GetWord("FiveRefineRewardView_200"), null, LanguageManager.GetWord("FiveRefineRewardView_300")
                    );
                }
                else
                {
                    UIGuideConst.openByUIGuideID2(284);
                }
            }
            else
            {
                UIGuideConst.openByUIGuideID2(284);
            }
        }

        private void HongBaoClick(GameObject go)
        {
            // Marks the red point as clicked, then requests only the first id in
            // RedPacketTipsIdList. With an empty list only the flag changes.
            Singleton<RedPacketMode>.Instance.isRedPointClick = true;
            if (Singleton<RedPacketMode>.Instance.RedPacketTipsIdList.Count > 0)
            {
                Singleton<RedPacketControl>.Instance.request4(Singleton<RedPacketMode>.Instance.RedPacketTipsIdList[0]);
            }
        }

        private void GongGaoClick(GameObject go)
        {
            ViewManager.CloseAllView(false);
            // Closes the other views before opening the activity notice view.
            Singleton<Com.Game.Module.Activity.ActivityNoticeView>.Instance.OpenView();
        }

        private void KingWarClick(GameObject go)
        {
            Singleton<KingWarAlert>.Instance.OpenView();
        }

        private void PkRoomClick(GameObject go)
        {
            Singleton<PVPPKRoom>.Instance.OpenView();
        }

        public void Begin(GameObject beginView)
        {
            // Must be called before voice recording feedback can appear. It stores the recording
            // indicator and its child named "label", then hides the indicator. A child not named
            // "label" makes GetComponent fail on a null transform.
            _soundBeginView = beginView;
            _soundBeginLabel = beginView.transform.Find("label").GetComponent<UILabel>();
            _soundBeginView.SetActive(false);
        }

        #endregion
    }
}
