/*
 * Drives the guild boss window, which has a boss tab with five boss cards and a rank tab with
 * damage rankings, the player's own row and a rank reward. Init looks up children and hooks up
 * callbacks once per window build. HandleAfterOpenView asks GuildBossControl for boss info, and
 * the replies land in the GuildBossMode singleton, which raises its dataUpdated event.
 * UpdateBossInfoHandle, subscribed in RegisterUpdateHandler, uses the event type to redraw the
 * boss cards, the rank list with own row and reward, or only the reward. Rank pages are requested
 * when the rank tab first opens and from the add button, and the cached rank and member lists are
 * cleared before the window closes.
 */
using System.Collections.Generic;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.utils;
using com.game.vo;
using UnityEngine;

namespace Com.Game.Module.Guild.GuildBoss
{
    public class GuildBossView : BaseView<GuildBossView>
    {
        /// <summary>
        /// Centers the boss card strip on one card; UpdateBossInfo tells it which card to open.
        /// </summary>
        private GuildBossCenterOnChild guildbossCenter;

        /// <summary>
        /// Five boss cards, found under children named 0 to 4 in Init; card i shows the boss with
        /// key i+1.
        /// </summary>
        private List<GuildBossItem> itemList;
        private UILabel lbl_title;

        //boss排行信息
        private GameObject Boss;
        private GameObject Rank;
        public Button btnClose;

        private UIToggle tog_Boss;
        private UIToggle tog_Rank;

        //个人信息描述
        private GameObject MineInfo;
        private GameObject Reward;

        private Button btn_GetReward;
        private ItemContainer show;
        private UILabel MyName;

        private UILabel MyFightPoint;
        private UILabel MyLevel;
        private UILabel MyRank;
        private UILabel MyHurt;
        private UILabel MyTime;
        private UISprite MyIcon;

        //boss信息
        private UILabel Boss_time;

        //公会成员信息
        private UIScrollView Sc;
        private UIGrid Men_Grid;
        /// <summary>
        /// Template row from the grid. It stays hidden until used and is also the first entry of
        /// MenberList, so the first rank row reuses it.
        /// </summary>
        private GuildBossMenberItem menberItem;
        private Button addMore;
        private GameObject None;
        /// <summary>
        /// Pool of rank rows. UpdateRankInfo reuses them by index and clones the template when the
        /// rank list is longer, so the pool only grows while the window lives.
        /// </summary>
        private List<GuildBossMenberItem> MenberList = new List<GuildBossMenberItem>();
        private UISprite hhhd_rank;
        private UISprite hhhd_btn_reward;

        private byte NowPage = 1;

        private static UIWidgetContainer.BoolDelegate dri;

        public override string url
        {
            get { return "UI/Guild/GuildBossView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override int panelID
        {
            get { return 64; }
        }

        public override bool IsShowMoney
        {
            get { return true; }
        }

        /// <summary>
        /// Caches component references by child path and wires callbacks; the paths are tied to the
        /// layout of the loaded bundle.
        /// </summary>
        protected override void Init()
        {
            lbl_title = FindInChild<UILabel>("title");
            tog_Boss = FindInChild<UIToggle>("function/Boss");
            tog_Rank = FindInChild<UIToggle>("function/Rank");
            hhhd_rank = tog_Rank.gameObject.FindInChild<UISprite>("hhhd");
            tog_Rank.onStateChange = OnStateChange;
            tog_Boss.onStateChange = OnStateChange;

            Boss = FindChild("boss");
            Rank = FindChild("rank");

            MineInfo = Rank.FindChild("info");
            Reward = Rank.FindChild("Reward");
            MyIcon = MineInfo.FindInChild<UISprite>("head/icon");
            MyName = MineInfo.FindInChild<UILabel>("name");
            MyLevel = MineInfo.FindInChild<UILabel>("level");
            MyFightPoint = MineInfo.FindInChild<UILabel>("fightpoint");
            MyRank = MineInfo.FindInChild<UILabel>("rank");
            MyHurt = MineInfo.FindInChild<UILabel>("hurt");
            MyTime = MineInfo.FindInChild<UILabel>("time");
            Boss_time = Boss.FindInChild<UILabel>("time");

            Sc = Rank.FindInChild<UIScrollView>("ScrollView");
            Men_Grid = Rank.FindInChild<UIGrid>("ScrollView/Grid");
            btn_GetReward = Reward.FindInChild<Button>("btn_GetReward");
            btn_GetReward.onClick = OnGetRewradClick;
            hhhd_btn_reward = btn_GetReward.gameObject.FindInChild<UISprite>("hhhd");
            // AddMissingComponent adds ItemContainer only if the object lacks one, and
            // initContainer prepares it before SetReward fills it.
            show = Reward.FindChild("show").AddMissingComponent<ItemContainer>();
            show.initContainer();

            menberItem = Sc.gameObject.FindChild("Grid/item").AddMissingComponent<GuildBossMenberItem>();
            menberItem.gameObject.SetActive(false);
            // The rows of a window built before (destroyed on close) go with it.
            MenberList.Clear();
            MenberList.Add(menberItem);
            addMore = Sc.gameObject.FindInChild<Button>("Grid/add");
            addMore.SetActive(false);
            addMore.onClick = OnAddClcik;

            None = FindChild("rank/None");
            None.SetActive(false);

            guildbossCenter = FindChild("boss/Items/Grid").AddMissingComponent<GuildBossCenterOnChild>();

            itemList = new List<GuildBossItem>();
            // This count of 5 sets how many cards UpdateBossInfo fills, since that method loops
            // over itemList.
            for (int i = 0; i < 5; i++)
            {
                var go = guildbossCenter.gameObject.FindChild(i.ToString()).AddMissingComponent<GuildBossItem>();
                itemList.Add(go);
            }

            FindInChild<Button>("boss/rule").onPress = (go, state) =>
            {
                com.game.Public.Rules.RulesView.instance.ShowWindow(64, null);
            };

            btnClose = FindInChild<Button>("btn_return");
            btnClose.onClick = CloseOnClick;
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        /// <summary>
        /// Both toggles share this handler, and NGUI also calls it for the toggle turning off. So
        /// only the call with state true acts, and UIToggle.current tells which tab was chosen.
        /// </summary>
        private void OnStateChange(bool state)
        {
            if (state)
            {
                if (UIToggle.current == tog_Boss)
                {
                    lbl_title.text = LanguageManager.GetWord("GuildBossView_500");
                    Boss.SetActive(true);
                    Rank.SetActive(false);
                }
                else if (UIToggle.current == tog_Rank)
                {
                    lbl_title.text = LanguageManager.GetWord("GuildBossView_600");
                    Rank.SetActive(true);
                    Boss.SetActive(false);
                    // Page 1 is requested only when no ranks are cached. HandleBeforeCloseView
                    // clears RankList, so each new opening fetches again, while switching tabs
                    // back and forth does not.
                    if (Singleton<GuildBossMode>.Instance.RankList.Count == 0)
                    {
                        Singleton<GuildBossControl>.Instance.RequestGuildBossRank(1);
                    }
                }
                // The hhhd sprite on the rank tab follows isShowReward whichever tab is chosen.
                NGUITools.SetActive(hhhd_rank, Singleton<GuildBossMode>.Instance.isShowReward);
            }
        }

        /// <summary>
        /// Fills the player's own rank row. A null Mine means there is no ranking entry, which is
        /// shown with the GuildBossView_700 word and zero damage.
        /// </summary>
        public void UpdateMyInfo(PCustomDataType.PGuildBossRank Mine = null)
        {
            MyIcon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            MyIcon.spriteName = Singleton<RoleMode>.Instance.GetPlayerHeadSpriteName(MeVo.instance.job);
            MyName.text = MeVo.instance.Name;
            MyFightPoint.text = MeVo.instance.FightPoint.ToString();
            MyLevel.text = Changelvl(MeVo.instance.Level);
            // Shows the remaining count over the maximum; for example, MaxTime 3 and NowTime 1
            // give 2/3.
            MyTime.text = Singleton<GuildBossMode>.Instance.MaxTime - Singleton<GuildBossMode>.Instance.NowTime + "/" +
                          Singleton<GuildBossMode>.Instance.MaxTime;

            if (Mine == null)
            {
                MyRank.text = LanguageManager.GetWord("GuildBossView_700");
                MyHurt.text = "0";
            }
            else
            {
                MyRank.text = Mine.rank.ToString();
                // Damage below 1,000,000 is shown as is. Up to 999,999,999 it is divided by
                // 10,000, so 2,500,000 gives 250 plus the GuildBossView_800 word. From
                // 1,000,000,000 it is divided by 100,000,000, so 3,200,000,000 gives 32 plus
                // GuildBossView_900. Integer division drops the remainder.
                if (Mine.damage >= 1000000UL)
                {
                    if (Mine.damage < 1000000000UL)
                    {
                        var count = Mine.damage/10000UL;
                        MyHurt.text = count + LanguageManager.GetWord("GuildBossView_800");
                    }
                    else
                    {
                        var count = Mine.damage/100000000UL;
                        MyHurt.text = count + LanguageManager.GetWord("GuildBossView_900");
                    }
                }
                else
                {
                    MyHurt.text = Mine.damage.ToString();
                }
            }
        }

        /// <summary>
        /// Sends the claim request only when the mode reports a pending reward; SetReward also
        /// disables the button otherwise.
        /// </summary>
        private void OnGetRewradClick(GameObject go)
        {
            if (Singleton<GuildBossMode>.Instance.isShowReward)
            {
                Singleton<GuildBossControl>.Instance.GetRankReward();
            }
        }

        /// <summary>
        /// Shows the reward panel according to isCanShow and fills it from the reward table row for
        /// the last position. The row is capped at 50, so every position past 50 shares row 50.
        /// </summary>
        private void SetReward()
        {
            Reward.SetActive(Singleton<GuildBossMode>.Instance.isCanShow);
            // With LastPos 0 the method stops here and leaves the item slot and the button state
            // as they were.
            if (Singleton<GuildBossMode>.Instance.LastPos == 0)
            {
                return;
            }
            SysGuildBossRewardVo reardVo;
            if (Singleton<GuildBossMode>.Instance.LastPos <= 50)
            {
                reardVo =
                    BaseDataMgr.instance.GetDataById<SysGuildBossRewardVo>(Singleton<GuildBossMode>.Instance.LastPos);
            }
            else
            {
                reardVo =
                    BaseDataMgr.instance.GetDataById<SysGuildBossRewardVo>(50u);
            }
            // gold_reward is parsed into numbers: the first is the goods id and the second is the
            // count shown.
            var m = StringUtils.GetArrayStringToInt(reardVo.gold_reward);
            show.setGoods((uint)m[0], 0);
            show.updateGoodsSprite();
            show.setItemCount((uint)m[1]);

            NGUITools.SetActive(hhhd_btn_reward, Singleton<GuildBossMode>.Instance.isShowReward);

            // The button is enabled exactly when a reward can be claimed, which matches the guard
            // in OnGetRewradClick.
            if (Singleton<GuildBossMode>.Instance.isShowReward)
            {
                btn_GetReward.isEnabled = true;
            }
            else
            {
                btn_GetReward.isEnabled = false;
            }
        }

        /// <summary>
        /// Formats a level for display. 0 gives an empty string, and any other level up to 100,
        /// negatives included, gives the level plus GuildBossView_1300. Above 100 the level splits
        /// into hundreds and remainder: 250 gives 2, GuildBossView_1000, 50 and GuildBossView_1100.
        /// An exact multiple such as 300 gives 2, one less than the hundreds, plus
        /// GuildBossView_1200.
        /// </summary>
        public string Changelvl(int lvl)
        {
            int cc = 0;
            int bb = 0;
            if (lvl == 0)
            {
                return string.Empty;
            }
            else if (lvl > 100)
            {
                cc = lvl/100;
                bb = lvl%100;
                if (bb != 0)
                {
                    return cc + LanguageManager.GetWord("GuildBossView_1000") + bb + LanguageManager.GetWord("GuildBossView_1100");
                }
                else
                {
                    int c = cc - 1;
                    return c + LanguageManager.GetWord("GuildBossView_1200");
                }
            }
            else if (lvl <= 100)
            {
                return lvl + LanguageManager.GetWord("GuildBossView_1300");
            }
            return string.Empty;
        }

        private void CloseOnClick(GameObject go)
        {
            CloseView();
        }

        private void ChallengeOnClick(GameObject obj)
        {
            var script = obj.GetComponent<GuildBossItem>();
            if (script.IsFightMap)
            {
            }
        }

        /// <summary>
        /// Requests fresh boss info, then draws the cards at once from what GuildBossMode already
        /// holds; the reply redraws them through UpdateBossInfoHandle.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            Singleton<GuildBossControl>.Instance.RequestGuildBossInfo();

            UpdateBossInfo();
        }

        /// <summary>
        /// Clearing the cached ranks makes the rank tab request page 1 again on the next opening.
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            Singleton<GuildBossMode>.Instance.RankList.Clear();
            Singleton<GuildBossMode>.Instance.MenberIDList.Clear();
        }

        /// <summary>
        /// Each boss card is destroyed after the base teardown.
        /// </summary>
        public override void Destroy()
        {
            base.Destroy();

            for (int i = 0; i < itemList.Count; i++)
            {
                itemList[i].Destroy();
            }
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<GuildBossMode>.Instance.dataUpdated += UpdateBossInfoHandle;
        }

        /// <summary>
        /// Removes the handler added in RegisterUpdateHandler; the two must stay paired.
        /// </summary>
        public override void CancelUpdateHandler()
        {
            Singleton<GuildBossMode>.Instance.dataUpdated -= UpdateBossInfoHandle;
        }

        /// <summary>
        /// Redraws the list from GuildBossMode.RankList. All pooled rows are hidden first, then one
        /// row per entry is reused or cloned, given its index and data, and shown.
        /// </summary>
        private void UpdateRankInfo()
        {
            var rankList = Singleton<GuildBossMode>.Instance.RankList;

            for (int i = 0; i < MenberList.Count; i++)
            {
                MenberList[i].gameObject.SetActive(false);
            }

            for (int i = 0; i < rankList.Count; i++)
            {
                GuildBossMenberItem menber;
                if (i < MenberList.Count)
                {
                    menber = MenberList[i];
                }
                else
                {
                    menber = NGUITools.AddChild(Men_Grid.gameObject, menberItem.gameObject).GetComponent<GuildBossMenberItem>();
                    MenberList.Add(menber);
                }
                menber.Init(i);
                menber.Set(rankList[i]);
                menber.gameObject.SetActive(true);
            }

            // Whether the empty-list marker shows is decided by the mode's isShowNone, not by this
            // method's row count.
            None.SetActive(Singleton<GuildBossMode>.Instance.isShowNone);

            if (Singleton<GuildBossMode>.Instance.isMaxPage)
            {
                addMore.SetActive(false);
            }
            else
            {
                addMore.SetActive(true);
            }

            // Moving the add button to the last sibling index keeps it after every cloned row,
            // which AddChild appends at the end, before Reposition lays out the grid.
            var childCount = Men_Grid.transform.childCount;
            addMore.transform.SetSiblingIndex(childCount - 1);

            Men_Grid.Reposition();
        }

        /// <summary>
        /// Asks for the page after the one GuildBossMode last showed; the reply's rows appear
        /// through UpdateRankInfo.
        /// </summary>
        private void OnAddClcik(GameObject go)
        {
            Singleton<GuildBossControl>.Instance.RequestGuildBossRank((byte)(Singleton<GuildBossMode>.Instance.NowShowPage + 1));
        }

        private void UpdateBossInfo()
        {
            var bossSeq = Singleton<GuildBossMode>.Instance.bossSeq;
            // Returns when there is no info for the current bossSeq, which leaves the cards as
            // they were.
            if (!Singleton<GuildBossMode>.Instance.bossInfos.ContainsKey(bossSeq))
            {
                return;
            }
            Boss_time.text = LanguageManager.GetWord("GuildBossView_1400") + (Singleton<GuildBossMode>.Instance.MaxTime - Singleton<GuildBossMode>.Instance.NowTime) + "/" +
                             Singleton<GuildBossMode>.Instance.MaxTime + "[-]";

            // Card i gets the boss with key i+1. When a card's map matches the current MapId, the
            // strip centers there, but never on an end card. A match at card 0 centers card 1 with
            // key 2, and a match at the last card (key 5) centers the card before it with key 4.
            // CenterMapId records the map of the centered card, and with no match nothing is
            // centered.
            var key = 1u;
            for (int i = 0; i < itemList.Count; i++)
            {
                var item = itemList[i];
                item.Init();
                var sysVo = Singleton<GuildBossMode>.Instance.GetSysGuildBossVo((int)key);
                item.Set(sysVo);
                if (Singleton<GuildBossMode>.Instance.MapId == sysVo.map)
                {
                    if (i == 0)
                    {
                        sysVo = Singleton<GuildBossMode>.Instance.GetSysGuildBossVo((int)key + 1);
                        Singleton<GuildBossMode>.Instance.CenterMapId = (uint)sysVo.map;
                        guildbossCenter.OpenItem(itemList[1], 1, sysVo);
                    }
                    else if (i == itemList.Count - 1)
                    {
                        sysVo = Singleton<GuildBossMode>.Instance.GetSysGuildBossVo((int)key - 1);
                        Singleton<GuildBossMode>.Instance.CenterMapId = (uint)sysVo.map;
                        guildbossCenter.OpenItem(itemList[itemList.Count - 2], itemList.Count - 2, sysVo);
                    }
                    else
                    {
                        Singleton<GuildBossMode>.Instance.CenterMapId = (uint)sysVo.map;
                        guildbossCenter.OpenItem(item, i, sysVo);
                    }
                }

                key++;
            }
        }

        /// <summary>
        /// Dispatches mode updates by type. Boss info redraws the cards. Ranks redraw the list, the
        /// own row and the reward. Reward refreshes the rank tab's hhhd sprite and the reward
        /// panel.
        /// </summary>
        private void UpdateBossInfoHandle(object sender, int type)
        {
            if (Singleton<GuildBossMode>.Instance.UPDATE_BOSS_INFO == type)
            {
                UpdateBossInfo();
            }
            else if (type == Singleton<GuildBossMode>.Instance.UPDATE_BOSS_RANK)
            {
                UpdateRankInfo();
                UpdateMyInfo(Singleton<GuildBossMode>.Instance.Mine);
                SetReward();
            }
            else if (type == Singleton<GuildBossMode>.Instance.UPDATE_BOSS_REWARD)
            {
                NGUITools.SetActive(hhhd_rank, Singleton<GuildBossMode>.Instance.isShowReward);
                SetReward();
            }
        }


        /// <summary>
        /// Shows or hides each card's model object. The null check covers calls made before Init,
        /// and cards without a display or GoBase are skipped.
        /// </summary>
        public void ShowModel(bool value)
        {
            if (itemList == null) return;

            for (int i = 0; i < itemList.Count; i++)
            {
                if (itemList[i].display != null && itemList[i].display.GoBase)
                {
                    itemList[i].display.GoBase.SetActive(value);
                }
            }
        }
    }
}
