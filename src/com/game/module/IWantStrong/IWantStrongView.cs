/*
 * Builds a "get stronger" panel that suggests ways to raise the player's strength. The suggestions
 * are rows from the SysStrongerVo table, sorted into five-, four- and three-star groups under four
 * category toggles. Init binds the UI nodes, fills fightPoint from many game modes, loads the
 * table and wires every toggle to ckbOnStateChange. OpenWin stores curType before OpenView;
 * HandleAfterOpenView then switches on the matching toggle, whose handler runs
 * UpdateNewStrongerView, then SetStrongScrollView, then InitItem for each cell. setLvlView and
 * ShowLvlAndGoldItem fill a second list in the shared "Container" grid, reusing cloned rows kept
 * in lvlandGoldItems.
 */
using System.Collections.Generic;
using Assets.Scripts.com.game.consts;
using Assets.Scripts.com.game.module.Alchemy.Polish;
using Assets.Scripts.com.game.module.BossBook;
using Assets.Scripts.com.game.module.Power;
using Assets.Scripts.com.game.module.Role.Fame;
using Assets.Scripts.com.game.module.Role.Goods;
using com.game;
using com.game.data;
using com.game.consts;
using com.game.manager;
using com.game.module.Achievement;
using com.game.module.Alchemy.Medicine;
using com.game.module.Constellation;
using com.game.module.RoleReborn;
using com.game.module.test;
using com.game.utils;
using com.game.vo;
using com.elrinia.bases.controller;
using com.elrinia.bases.display.controler;
using Com.Game.Module.ActivitySystem;
using Com.Game.Module.Guild;
using Com.Game.Module.Role;
using Com.Game.Module.Soul;
using Com.Game.Module.Trump;
using PCustomDataType;
using UnityEngine;

namespace com.game.module.IWantStrong
{
    internal class IWantStrongView : BaseView<IWantStrongView>
    {

        /// <summary>
        /// These values are compared with SysStrongerVo.type and passed to InitItem as an int, so
        /// they must match the table's type codes: strong is 1, level 2, gold 3, diam 4.
        /// </summary>
        public enum StrongType
        {
            strong = 1,
            level,
            gold,
            diam
        }
        /// <summary>
        /// Picks which toggle HandleAfterOpenView switches on. Its order differs from StrongType
        /// (level is 1 here, strong is 2), so a value cast from one enum to the other names a
        /// different tab.
        /// </summary>
        public enum WinType
        {
            level = 1,
            strong,
            gold,
            diam
        }

        /// <summary>
        /// Keyed by int and holding uint totals that Init gathers from the game modes. Indexer
        /// assignment adds or replaces a key, so Init can run again without throwing.
        /// </summary>
        private Dictionary<int, uint> fightPoint = new Dictionary<int, uint>();

        #region UI资源
        private UIToggle ckb_super = null;
        private UIToggle ckb_lvl = null;
        private UIToggle ckb_gold = null;
        private UIToggle ckb_bz = null;
        /// <summary>
        /// Template row for the list in "Container/grid"; Init hides it, and each clone made by
        /// NGUITools.AddChild is shown per row.
        /// </summary>
        private GameObject lvlAndMoneyItem = null;

        private List<GameObject> superItems = new List<GameObject>();

        /// <summary>
        /// Pool of cloned rows shared by setLvlView and ShowLvlAndGoldItem. Rows are reused by
        /// index and surplus rows are hidden, never destroyed here.
        /// </summary>
        private List<GameObject> lvlandGoldItems = new List<GameObject>();

        private UIGrid grid = null;
        private UIScrollView scrollView = null;
        private UILabel lbl_title = null;
        #endregion

        #region 新要求资源
        /// <summary>
        /// Root holding the three star-group scroll views and their title objects; ckbOnStateChange
        /// shows it and hides the "Container" list.
        /// </summary>
        private GameObject strongGO = null;
        private UIScrollView fiveScrollView = null;
        private UIScrollView fourSrollView = null;
        private UIScrollView threeScrollView = null;
        private GameObject five = null;
        private GameObject four = null;
        private GameObject three = null;
        #endregion

        #region 数据资源

        /// <summary>
        /// Replaced in Init by the whole SysStrongerVo table; UpdateNewStrongerView filters it
        /// again on every tab change.
        /// </summary>
        private List<SysStrongerVo> stVos = new List<SysStrongerVo>();

        /// <summary>
        /// Read by HandleAfterOpenView after each open; OpenWin sets it first, and a plain OpenView
        /// keeps the last value.
        /// </summary>
        private WinType curType = WinType.strong;

        #endregion
        public override string url
        {
            get { return "UI/IWantStrong/IWantStrong.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override bool IsFullUI
        {
            get { return false; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }
        public override bool IsShowMoney
        {
            get
            {
                return true;
            }
        }
        public override ViewType viewType
        {
            get { return ViewType.CityView; }
        }

        public override int panelID
        {
            get { return 107; }
        }

        protected override void Init()
        {
            strongGO = FindChild("strongGO");
            fiveScrollView = FindInChild<UIScrollView>("strongGO/5");
            fourSrollView = FindInChild<UIScrollView>("strongGO/4");
            threeScrollView = FindInChild<UIScrollView>("strongGO/3");
            five = FindChild("strongGO/fiveName");
            four = FindChild("strongGO/fourName");
            three = FindChild("strongGO/threeName");
            // Both keys are created first: key 52 is then added to with +=, and reading a missing
            // key through the indexer would throw KeyNotFoundException; key 65 stays 0 unless a
            // matching equipped item is found below.
            fightPoint[52] = 0;
            fightPoint[65] = 0;

            // Looks up each equipped item's table row by goodsId to read its pos.
            foreach (PGoods goods in Singleton<RoleMode>.Instance.equipList)
            {
                var equipVo = BaseDataMgr.instance.GetDataById<SysEquipVo>(goods.goodsId);
                // If more than one equipped item has pos 12, the last one in equipList wins. Only
                // goods.equip[0] is read, so an item with no equip entry is passed over.
                if (equipVo.pos == 12 && goods.equip.Count > 0)
                {
                    fightPoint[65] = goods.equip[0].fightPoint;
                }
            }
            fightPoint[52] += Singleton<RuneMode>.Instance.GetAllEquipGemFightPoint();
            fightPoint[2] = GoodsConst.GetEquipStrenFightPoint();
            fightPoint[125] = GoodsConst.GetMountFight();
            fightPoint[186] = GoodsConst.GetQiYueFight();
            fightPoint[69] = Singleton<PowerMode>.Instance.GetBooldPowerTotalValue();
            fightPoint[221] = Singleton<MedicineMode>.Instance.totalFightValue;
            fightPoint[90] = GoodsConst.GetAllEquipMarkFightPoint();
            fightPoint[162] = (uint)Singleton<SkillMode>.Instance.GetNomalSkillFightPoint();
            fightPoint[163] = (uint)Singleton<SkillMode>.Instance.GetRefineSkillFightPoint();
            fightPoint[71] = Singleton<GuildMode>.Instance.GetGuildSkillFightPoint();
            fightPoint[126] = GoodsConst.GetEquipTransFightPoint();
            fightPoint[185] = Singleton<BossBookMode>.Instance.GetFightPoint();
            fightPoint[283] = Singleton<AchievementMode>.Instance.GetFightPoint();
            fightPoint[142] = Singleton<ConstellationMode>.Instance.GetAllFightPoint();
            fightPoint[177] = Singleton<SoulMode>.Instance.GetAllFightPoint();
            fightPoint[4] = (uint)Singleton<TrumpMode>.Instance.GetAllTrumpFight();
            fightPoint[124] = GoodsConst.GetAllEquipRefineFightPoint();
            fightPoint[180] = Singleton<FameModel>.Instance.GetFight();
            fightPoint[185] = Singleton<BossBookMode>.Instance.GetFightPoint();
            // The close button only closes the view.
            var btnClose = this.FindInChild<Button>("btn_close");
            btnClose.onClick = delegate(GameObject obj)
            {
                CloseView();
            };

            // Loaded here so that every later filter reads the table once per open instead of per
            // toggle.
            stVos = BaseDataMgr.instance.GetDataListByType<SysStrongerVo>();
            grid = this.FindInChild<UIGrid>("Container/grid");
            scrollView = this.FindInChild<UIScrollView>("Container");
            lvlAndMoneyItem = FindChild("Container/grid/showMsg");
            // Hidden so the template itself never shows as a row.
            lvlAndMoneyItem.SetActive(false);

            ckb_super = this.FindInChild<UIToggle>("function/chb_1");
            ckb_lvl = this.FindInChild<UIToggle>("function/chb_2");
            ckb_gold = this.FindInChild<UIToggle>("function/chb_3");
            ckb_bz = this.FindInChild<UIToggle>("function/chb_4");
            ckb_super.value = true;
            // All four toggles share one handler, which uses UIToggle.current to tell which one
            // fired.
            ckb_super.onStateChange = ckb_lvl.onStateChange = ckb_gold.onStateChange = ckb_bz.onStateChange = ckbOnStateChange;

            lbl_title = FindInChild<UILabel>("bg/biaoti/txt_label");
        }

        /// <summary>
        /// Fills one star-group cell with the row's name, its icon (the numeric icon turned into a
        /// sprite name) and two click handlers. Handlers are assigned, not added, so a reused cell
        /// keeps only the latest ones. On the strong tab the button opens GoodsGuideToGetView for
        /// the row id and leaves this view open. On other tabs it closes this view and opens the
        /// guide for the row id. Clicking the icon does the same on every tab.
        /// </summary>
        private void InitItem(GameObject obj, SysStrongerVo strongVo, int type)
        {
            obj.SetActive(true);
            NGUITools.FindInChild<UILabel>(obj, "name").text = strongVo.name;
            var iconSprite = NGUITools.FindInChild<UISprite>(obj, "item/icon");
            iconSprite.spriteName = strongVo.icon.ToString();
            var tip = NGUITools.FindInChild<UILabel>(obj, "btn_ok/label");
            // Copied into a local so the closures below capture this row's id.
            var strongMode = strongVo.id;

            if (type != (int)StrongType.strong)
            {
                tip.text = LanguageManager.GetWord("IWantStrongView_500");
                NGUITools.FindInChild<Button>(obj, "btn_ok").onClick = (o) =>
                {
                    CloseView();
                    UIGuideConst.openByUIGuideID(strongMode);
                };
            }
            else
            {
                tip.text = LanguageManager.GetWord("IWantStrongView_600");
                NGUITools.FindInChild<Button>(obj, "btn_ok").onClick = (o) =>
                {
                    Singleton<GoodsGuideToGetView>.Instance.OpenTheView((uint)strongVo.id);
                };
            }
            NGUITools.FindInChild<Button>(obj, "item/icon").onClick = (o) =>
            {
                CloseView();
                UIGuideConst.openByUIGuideID(strongMode);
            };

        }

        /// <summary>
        /// curType must be set before OpenView, because HandleAfterOpenView reads it to choose the
        /// starting tab.
        /// </summary>
        public void OpenWin(WinType type)
        {
            this.curType = type;
            OpenView();

        }


        /// <summary>
        /// 获取评星
        /// </summary>
        /// <param name="tempList"></param>
        /// <returns></returns>
        private uint GetStar(uint[][] tempList)
        {
            uint star = 0;
            for (int i = 0; i < tempList.Length; i++)
            {
                if (MeVo.instance.Level >= tempList[i][0] && MeVo.instance.Level <= tempList[i][1])
                {
                    star = tempList[i][2];
                    break;
                }
            }
            return star;
        }


        /// <summary>
        /// 更新界面
        /// </summary>
        /// <param name="type">Type.</param>
        private void UpdateNewStrongerView(StrongType type)
        {
            // These locals share names with the title fields, so the fields are reached through
            // this.
            var five = stVos.FindAll(o => GetStar(o.lvl) == 5 && o.type == (int)type && OpenLevelLimitManager.CheckOpenState(o.id, false));
            var four = stVos.FindAll(o => GetStar(o.lvl) == 4 && o.type == (int)type && OpenLevelLimitManager.CheckOpenState(o.id, false));
            var three = stVos.FindAll(o => GetStar(o.lvl) == 3 && o.type == (int)type && OpenLevelLimitManager.CheckOpenState(o.id, false));
            fiveScrollView.gameObject.SetActive(five.Count != 0);
            fourSrollView.gameObject.SetActive(four.Count != 0);
            threeScrollView.gameObject.SetActive(three.Count != 0);
            this.five.SetActive(five.Count != 0);
            this.four.SetActive(four.Count != 0);
            this.three.SetActive(three.Count != 0);
            if (four.Count == 0)
            {
                threeScrollView.gameObject.transform.localPosition = new Vector3(-56f, -127f, 0f);
                this.three.transform.localPosition = new Vector3(-348f, 48f, 0f);
            }
            else
            {
                threeScrollView.gameObject.transform.localPosition = new Vector3(-56f, -270f, 0f);
                this.three.transform.localPosition = new Vector3(-348f, -94f, 0f);
            }
            SetStrongScrollView(fiveScrollView, five, (int)type);
            SetStrongScrollView(fourSrollView, four, (int)type);
            SetStrongScrollView(threeScrollView, three, (int)type);
        }

        /// <summary>
        /// Reuses the grid's children and clones the template at "grid/0" for extra rows; the loop
        /// runs to the larger of the child count and the row count. With 2 children and 5 rows,
        /// children 0–1 are refilled and 3 clones are made. With 5 children and 2 rows, children
        /// 2–4 are hidden. The template is child 0, so it serves as the first cell and is hidden
        /// when the list is empty.
        /// </summary>
        private void SetStrongScrollView(UIScrollView scrollView, List<SysStrongerVo> List, int type)
        {
            var cout = List.Count;
            var grid = NGUITools.FindInChild<UIGrid>(scrollView.gameObject, "grid");
            var itemTemplet = NGUITools.FindChild(scrollView.gameObject, "grid/0");
            for (int i = 0; i < grid.transform.childCount || i < cout; i++)
            {
                GameObject childObj = null;
                if (i < grid.transform.childCount)
                {
                    childObj = grid.transform.GetChild(i).gameObject;
                    childObj.SetActive(true);
                }
                else
                {
                    // Each clone is parented under the grid, so childCount grows as the loop runs;
                    // the i < cout test keeps it going until all rows have a cell.
                    childObj = Object.Instantiate(itemTemplet);
                    childObj.transform.parent = grid.transform;
                    childObj.transform.localPosition = Vector3.zero;
                    childObj.transform.localScale = new Vector3(1, 1, 1);
                }
                if (i < cout)
                {
                    InitItem(childObj, List[i], type);
                }
                else
                {
                    childObj.SetActive(false);
                }
            }
            // Lays the cells out again after the set of active children has changed.
            grid.Reposition();
        }

        /// <summary>
        /// 设置评星生
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="star"></param>
        private void SetStar(GameObject parent, int star, int max = 5)
        {
            for (int i = 1; i <= 5; i++)
            {
                var tran = NGUITools.FindInChild<UISprite>(parent, "stars/" + i);
                if (i <= max)
                {
                    NGUITools.SetActive(tran, true);
                    tran.spriteName = i <= star ? "star02" : "star01";
                }
                else
                {
                    NGUITools.SetActive(tran, false);
                }
            }
        }

        /// <summary>
        /// Switching off is ignored; only the toggle being switched on does work. Only the strong
        /// branch also repositions the outer grid.
        /// </summary>
        private void ckbOnStateChange(bool state)
        {
            if (state)
            {
                strongGO.SetActive(true);
                scrollView.gameObject.SetActive(false);

                if (UIToggle.current == ckb_super)
                {
                    UpdateNewStrongerView(StrongType.strong);
                    grid.Reposition();
                    lbl_title.text = LanguageManager.GetWord("IWantStrongView_100");
                }
                else if (UIToggle.current == ckb_lvl)
                {
                    UpdateNewStrongerView(StrongType.level);
                    lbl_title.text = LanguageManager.GetWord("IWantStrongView_200");
                }
                else if (UIToggle.current == ckb_gold)
                {
                    UpdateNewStrongerView(StrongType.gold);
                    lbl_title.text = LanguageManager.GetWord("IWantStrongView_300");
                }
                else if (UIToggle.current == ckb_bz)
                {
                    UpdateNewStrongerView(StrongType.diam);
                    lbl_title.text = LanguageManager.GetWord("IWantStrongView_400");
                }
            }
        }
        /// <summary>
        /// All four toggles are cleared first so that the chosen one changes state and runs
        /// ckbOnStateChange, even if it was already on when the view last closed. A curType outside
        /// the four cases leaves every toggle off.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();

            ckb_super.value = false;
            ckb_lvl.value = false;
            ckb_gold.value = false;
            ckb_bz.value = false;

            switch (curType)
            {
                case WinType.level:
                    ckb_lvl.value = true;
                    break;
                case WinType.gold:
                    ckb_gold.value = true;
                    break;
                case WinType.diam:
                    ckb_bz.value = true;
                    break;
                case WinType.strong:
                    ckb_super.value = true;
                    break;
            }
        }

        /// <summary>
        /// Fills the pooled rows from SysUpgrade in sorted order. The level column shows in red
        /// with no count when the player is below the open level. When the feature is open and has
        /// a daily limit, it shows remaining/limit and clears the level text; for example, limit 5
        /// with 2 used shows "3/5". Otherwise the level shows in Color1.
        /// </summary>
        private void setLvlView()
        {
            // 在SysUpgrade表基础上根据SysDailyActivity表给出次数提示
            List<SysUpgrade> itemData = BaseDataMgr.instance.GetDataListByType<SysUpgrade>();
            itemData.Sort(SortUtils.SortListSysUpgrade);   //排序
            int childIndex = 0;
            foreach (var item in itemData)
            {
                GameObject childObj;
                if (childIndex >= lvlandGoldItems.Count)
                {
                    childObj = NGUITools.AddChild(grid.gameObject, lvlAndMoneyItem);
                    lvlandGoldItems.Add(childObj);
                }
                else
                {
                    childObj = lvlandGoldItems[childIndex];
                }
                childObj.SetActive(true);
                NGUITools.FindInChild<UILabel>(childObj, "name").text = item.name;

                // 级别提示, 等级不足打上红色标签
                int levelLimit = OpenLevelLimitManager.GetOpenLevel(item.guild);
                string sLevel = Singleton<RoleRebornMode>.Instance.GetShowLv(levelLimit);
                UILabel times = NGUITools.FindInChild<UILabel>(childObj, "times");
                if (levelLimit > MeVo.instance.Level)
                {
                    sLevel = ColorConst.RedText(sLevel);
                    times.text = string.Empty;
                }
                else
                {
                    // 次数限制提示
                    SysDailyActivityVo activity_vo = BaseDataMgr.instance.GetDataById<SysDailyActivityVo>((uint)item.guild);
                    if (activity_vo != null && activity_vo.limit > 0)
                    {
                        int cur_num = Singleton<GamiMode>.Instance.GetActivityCount((uint)item.guild);
                        times.text = string.Format("{0}/{1}", activity_vo.limit - cur_num, activity_vo.limit);
                        sLevel = string.Empty;
                    }
                    else
                    {
                        times.text = string.Empty;
                        sLevel = ColorConst.Color1Text(sLevel);
                    }
                }

                NGUITools.FindInChild<UILabel>(childObj, "lvl").text = sLevel;

                // 前往按钮
                var btn = NGUITools.FindInChild<Button>(childObj, "btn_go");
                if (!OpenLevelLimitManager.CheckOpenState(item.guild, false))
                    btn.isEnabled = false;
                else
                    btn.isEnabled = true;

                AddClickEvent(btn, item);
                // item.star is a string; int.Parse throws on text that is not a number.
                SetStar(childObj, int.Parse(item.star));

                childIndex += 1;
            }

            // 隐藏多余的item
            int itemListNum = itemData.Count;
            // Hides pooled rows beyond this list, left over from a longer earlier fill.
            for (int i = itemListNum, max = lvlandGoldItems.Count; i < max; ++i)
            {
                if (i >= itemListNum)
                {
                    lvlandGoldItems[i].SetActive(false);
                }
            }

            // Scrolls back to the start, then lays the grid out.
            scrollView.ResetPosition();
            grid.Reposition();
        }

        /// <summary>
        /// Replaces the button's handler: it opens the panel for the row's guild id, then closes
        /// this view.
        /// </summary>
        private void AddClickEvent(Button btn, SysUpgrade itemVO)
        {
            btn.onClick = (obj) =>
            {
                Singleton<CommonMode>.Instance.OpenPanel(itemVO.guild);
                CloseView();
            };
        }

        /// <summary>
        /// Turns on half AI for the player when its controller's AI is a MeAiController. The
        /// as-cast yields null for other types, and the null checks skip the call when the player
        /// or controller is missing.
        /// </summary>
        private void MoveEndCallBack(BaseControler controler)
        {
            MeAiController ai = null;
            if (AppMap.Instance.me != null && AppMap.Instance.me.Controller != null)
            {
                ai = AppMap.Instance.me.Controller.AiController as MeAiController;
            }
            if (ai != null)
            {
                ai.SetHalfAi(true);
            }
        }

        /// <summary>
        /// Fetches guide sources for a fixed goods id, but passes 0 as the goods id to the panels
        /// its rows open; setGoldView passes the id itself.
        /// </summary>
        private void setBZView()
        {
            uint goodsID = 900002;
            var goodsData = Singleton<GoodsGuideToGetView>.Instance.GetGoodsData(goodsID);
            if (goodsData != null)
            {
                ShowLvlAndGoldItem(goodsData, 0);
            }
        }

        private void setGoldView()
        {
            uint goodsID = 900003;
            var goodsData = Singleton<GoodsGuideToGetView>.Instance.GetGoodsData(goodsID);
            if (goodsData != null)
            {
                ShowLvlAndGoldItem(goodsData, goodsID);
            }
        }

        /// <summary>
        /// Sets every object in the list to the same active state.
        /// </summary>
        private void itemSetActive(List<GameObject> listItem, bool value)
        {
            foreach (var item in listItem)
            {
                item.SetActive(value);
            }
        }

        /// <summary>
        /// 显示
        /// </summary>
        /// <param name="voList"></param>
        /// <param name="goodsID"></param>
        private void ShowLvlAndGoldItem(List<GuideSourceItemVO> voList, uint goodsID)
        {
            if (voList == null) return;
            int childIndex = 0;
            foreach (var item in voList)
            {
                // Copied per iteration so each click handler opens the source for its own row.
                int index = childIndex;
                // The id goes through a string into uint.Parse, which throws on a negative value.
                SysGuideLimitVo guildLimitVo = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>(uint.Parse(item.id.ToString()));
                if (GameConfig.FuncMode == FUNCTION_MODE.TW_CHECK && guildLimitVo.ID == 15) continue;
                int panelId = (int)item.id;
                GameObject childObj;
                if (childIndex >= lvlandGoldItems.Count)
                {
                    childObj = NGUITools.AddChild(grid.gameObject, lvlAndMoneyItem);
                    lvlandGoldItems.Add(childObj);
                }
                else
                {
                    childObj = lvlandGoldItems[childIndex];
                }
                childObj.SetActive(true);
                NGUITools.FindInChild<UILabel>(childObj, "name").text = guildLimitVo.name;

                UILabel times = NGUITools.FindInChild<UILabel>(childObj, "times");
                times.text = "";

                var btn = NGUITools.FindInChild<Button>(childObj, "btn_go");

                if (guildLimitVo.lvl > MeVo.instance.Level)
                {
                    btn.isEnabled = false;
                    NGUITools.FindInChild<UILabel>(childObj, "lvl").text = ColorConst.RedText(Singleton<RoleRebornMode>.Instance.GetShowLv(guildLimitVo.lvl));
                }
                else
                {
                    NGUITools.FindInChild<UILabel>(childObj, "lvl").text = ColorConst.Color1Text(Singleton<RoleRebornMode>.Instance.GetShowLv(guildLimitVo.lvl));
                    btn.isEnabled = true;
                }
                // Closes every open view, then opens the goods guide panel with this row's id, the
                // goods id and its source.
                btn.onClick = (obj) =>
                {
                    ViewManager.CloseAllView();
                    Singleton<CommonMode>.Instance.OpenGoodsGuidePanel(panelId, null, goodsID, voList[index]);
                };
                // item.star is already an int here, unlike the string in SysUpgrade.
                SetStar(childObj, item.star);
                childIndex++;
            }

            // 隐藏多余的item
            int itemListNum = voList.Count;
            for (int i = itemListNum, max = lvlandGoldItems.Count; i < max; ++i)
            {
                if (i >= itemListNum)
                {
                    lvlandGoldItems[i].SetActive(false);
                }
            }

            scrollView.ResetPosition();
            grid.Reposition();
        }


    }
}
