/*
 * Drives the team-dungeon selection screen: group tabs on the left, a scrolling list of dungeons
 * for the chosen group, and buttons for solo matching, team matching and entering the team's
 * current map. Data comes from the TeamCopyMode and TeamMode singletons; both raise dataUpdated,
 * which UpdateTeamCopyView turns into list rebuilds, tip and like-count refreshes, or opening and
 * closing the matching popup. A rebuild runs ResetTab to fill the tabs and pick a default group,
 * then OpenTheNextCopy to show a group and select a dungeon in it. The selected dungeon is kept in
 * selectCopyItem, and every action button works on it only when it is set.
 */
using com.game.Public.Confirm;
using com.game.Public.Rules;
using com.game.data;
using com.game.Module.Raid;
using com.game.vo;
using com.game.module.test;
using System.Collections.Generic;
using UnityEngine;
using com.game;
using com.game.consts;
using Com.Game.Module.Waiting;
using com.game.manager;
using com.game.module.Team;
using System;
using com.game.module.map;

namespace Com.Game.Module.TeamCopy
{
    public class TeamCopyView : BaseView<TeamCopyView>
    {
        /// <summary>
        /// Shows the remaining/maximum attempt counts, rewritten by ChangeGroup each time a group
        /// is shown.
        /// </summary>
        private UILabel labTime;
        private UILabel labTip;
        /// <summary>
        /// Like-count label; hidden in Init and shown by showZanNum only once the count is above
        /// zero.
        /// </summary>
        private UILabel zanNum;
        public Button btnSingleMatch;
        private Button btnMultiMatch;
        private Button btnClose;
        /// <summary>
        /// Pooled creator for the dungeon entries of the current group; entries past the group's
        /// size are hidden rather than destroyed.
        /// </summary>
        private ItemAsynCreater _itemList;
        private UIScrollView copyListScrollView;
        /// <summary>
        /// Pooled creator for the group tabs; each tab's GameObject name is its group number, which
        /// OnTabChange parses back.
        /// </summary>
        private ItemAsynCreater tabList;
        private GameObject matching;
        private UILabel matchTime;

        /// <summary>
        /// Dungeon entry the buttons act on; it is only ever set to an entry whose IsOpen is true,
        /// otherwise it stays null.
        /// </summary>
        public TeamCopyItem selectCopyItem;

        private Button btn_Go;

        public override string url
        {
            get
            {
                return "UI/TeamCopy/TeamCopyView.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        public override ViewType viewType
        {
            get
            {
                return ViewType.CityView;
            }
        }

        public override bool IsShowMoney
        {
            get
            {
                return true;
            }
        }

        public override int panelID
        {
            get
            {
                return (int)TipPanelDefine.GroupDungeon;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        public override void OpenView()
        {
            // Returns early only when this view and the match view are both already open; in every
            // other case the base open runs.
            if (Singleton<TeamCopyMatchView>.Instance.IsOpened && Singleton<TeamCopyView>.Instance.IsOpened)
                return;
            base.OpenView();
        }

        protected override void Init()
        {
            FindInChild<Button>("rule").onPress = delegate
            {
                RulesView.instance.ShowWindow(panelID, null);
            };

            btnClose = FindInChild<Button>("btn_close");
            btnSingleMatch = FindInChild<Button>("btn_SingleMatch");
            btnSingleMatch.label.text = LanguageManager.GetWord("TeamCopyView_800");
            btnMultiMatch = FindInChild<Button>("btn_MultiMatch");

            btnClose.onClick = CloseOnClick;
            btnSingleMatch.onClick = SingleMatchOnClick;
            btnMultiMatch.onClick = MultiMatchOnClick;

            btn_Go = FindInChild<Button>("btn_Go");
            btn_Go.onClick = btn_Go_Click;
            // The Go button is shown only while the player has a team, because GotoCopy reads
            // MyTeamInfo without a null check.
            btn_Go.SetActive(Singleton<TeamMode>.Instance.MyTeamInfo != null);

            labTime = FindInChild<UILabel>("num");
            labTip = FindInChild<UILabel>("tip");
            NGUITools.SetActive(labTip, true);

            tabList = FindChild("left/panel/grid").AddMissingComponent<ItemAsynCreater>();
            tabList.itemTemplete = tabList.gameObject.FindChild("item");

            _itemList = FindChild("scrollView/grid").AddMissingComponent<ItemAsynCreater>();
            _itemList.itemTemplete = FindChild("scrollView/grid/item");

            //滚动容器
            this.copyListScrollView = this.FindInChild<UIScrollView>("scrollView");
            // The SpringPanel added here lets LeftOn animate the list to a chosen offset.
            this.copyListScrollView.gameObject.AddComponent<SpringPanel>();
            // After each grid reposition the scroll view is reset, so a shorter list does not stay
            // scrolled past its end.
            this._itemList.grid.onReposition = new UIGrid.OnReposition(copyListScrollView.ResetPosition);

            zanNum = FindInChild<UILabel>("zan");
            NGUITools.SetActive(zanNum, false);
        }

        private void btn_Go_Click(GameObject go)
        {
            // With no dungeon selected the click does nothing.
            if (this.selectCopyItem != null)
            {
                // If the dungeon's required fight power is above the player's, a confirm dialog is
                // shown and GotoCopy runs only on OK; otherwise it runs directly.
                if ((ulong)this.selectCopyItem.NeedFight > MeVo.instance.FightPoint)
                {
                    ConfirmMgr.Instance.ShowCommonAlert(LanguageManager.GetWord("TeamCopyView_100"),
                            "OK_CANCEL", this.GotoCopy, LanguageManager.GetWord("ConfirmView.Ok"),
                        null, LanguageManager.GetWord("ConfirmView.Cancel"));
                }
                else
                {
                    GotoCopy();
                }
            }
        }

        private void GotoCopy()
        {
            // Compares the selected dungeon with the map the team is already set to.
            if (selectCopyItem.TeamCopyVo.id == (int)Singleton<TeamMode>.Instance.MyTeamInfo.mapId)
            {
                SysMapVo map = BaseDataMgr.instance.GetDataById<SysMapVo>(Singleton<TeamMode>.Instance.MyTeamInfo.mapId);
                // For a boss raid, a member in the Ren position enters the map and any other
                // member only sends an urge request; the return skips the rest.
                if (map.type == (byte)MapType.Raid && map.subtype == (byte)RaidType.Boss)
                {
                    if (Singleton<TeamMode>.Instance.MyTeamInfo.list.Find(m => { return m.pos == (byte)TeamPos.Ren && m.id == MeVo.instance.Id; }) != null)
                    {
                        Singleton<TeamControl>.Instance.IntoMap(Singleton<TeamMode>.Instance.MyTeamInfo.mapId);
                    }
                    else
                    {
                        Singleton<TeamControl>.Instance.TeamUrge();
                    }
                    return;
                }
                else
                {
                    Singleton<MapMode>.Instance.changeScene(Singleton<TeamMode>.Instance.MyTeamInfo.mapId);
                }
            }
            else
            {
                // A different dungeon was picked, so the team's map is changed to it, passing the
                // map's level and the team's maximum level, with isChangeCopy set on the mode
                // first.
                Singleton<TeamMode>.Instance.isChangeCopy = true;
                SysMapVo map = BaseDataMgr.instance.GetDataById<SysMapVo>((uint)selectCopyItem.TeamCopyVo.id);
                Singleton<TeamControl>.Instance.ChangeMap((uint)selectCopyItem.TeamCopyVo.id, (UInt16)map.lvl, Singleton<TeamMode>.Instance.MyTeamInfo.maxLvl);
            }
        }

        private void SingleMatchOnClick(GameObject go)
        {
            if (this.selectCopyItem != null)
            {
                // Same fight-power check as btn_Go_Click, but OK leads to a solo match.
                if ((ulong)this.selectCopyItem.NeedFight > MeVo.instance.FightPoint)
                {
                    ConfirmMgr.Instance.ShowCommonAlert(LanguageManager.GetWord("TeamCopyView_100"),
                            "OK_CANCEL", this.ConfirmSingleMatch, LanguageManager.GetWord("ConfirmView.Ok"),
                        null, LanguageManager.GetWord("ConfirmView.Cancel"));
                }
                else
                {
                    ConfirmSingleMatch();
                }
            }
        }

        private void ConfirmSingleMatch()
        {
            // Sends the match request with 1 as its first argument and the selected dungeon id,
            // then opens the waiting view via DelayOpenView with the solo button.
            Singleton<TeamCopyMode>.Instance.Match(1, (UInt32)selectCopyItem.TeamCopyVo.id);
            Singleton<WaitingView>.Instance.DelayOpenView(btnSingleMatch);
        }

        private void MultiMatchOnClick(GameObject go)
        {
            if (this.selectCopyItem != null)
            {
                if ((ulong)this.selectCopyItem.NeedFight > MeVo.instance.FightPoint)
                {
                    // Uses its own warning text, and on OK opens the team view for the selected
                    // dungeon.
                    ConfirmMgr.Instance.ShowCommonAlert(LanguageManager.GetWord("TeamCopyView_200"),
                            "OK_CANCEL", this.ConfirmMultiMatch, LanguageManager.GetWord("ConfirmView.Ok"),
                        null, LanguageManager.GetWord("ConfirmView.Cancel"));
                }
                else
                {
                    ConfirmMultiMatch();
                }
            }
        }

        private void ConfirmMultiMatch()
        {
            // Checked again because the confirm dialog may call this after the selection has
            // changed.
            if (selectCopyItem == null)
                return;
            Singleton<TeamView>.Instance.OpenView((UInt32)selectCopyItem.TeamCopyVo.id, false);
        }

        private void TrumpChoiceCallBack()
        {
        }

        private void CloseOnClick(GameObject go)
        {
            CloseView();
        }

        /// <summary>
        /// Fills one tab per group key 1..count of dungeonDic and, if no group is chosen yet (group
        /// == -1), picks a default from the player's level.
        /// </summary>
        private void ResetTab()
        {
            int count = Singleton<TeamCopyMode>.Instance.dungeonDic.Count;
            // With no groups the existing tabs are left as they are.
            if (count <= 0)
                return;
            for (int i = count; i < tabList.itemList.Count; i++)
            {
                tabList.itemList[i].SetActive(false);
            }
            for (int i = 1; i <= count; i++)
            {
                List<PCustomDataType.PTeamDungeon> items;
                if (Singleton<TeamCopyMode>.Instance.dungeonDic.TryGetValue(i, out items))
                {
                    // A group with no dungeons gets no tab set up in this pass.
                    if (items.Count <= 0)
                        continue;
                    UIToggle tab = tabList.GetPoolItem<UIToggle>(i - 1);
                    // Tabs that are not toggled on get a white label.
                    if (tab.value == false)
                    {
                        tab.gameObject.FindChild("label").GetComponent<UILabel>().color = Color.white;
                    }
                    // Name is the group number so OnTabChange can recover it with int.Parse.
                    tab.name = i.ToString();
                    PCustomDataType.PTeamDungeon vo = items[0];
                    // The first dungeon of the group supplies the tab caption and the level used
                    // for the default choice.
                    SysTeamDungeonVo teamCopyDataVo = BaseDataMgr.instance.GetDataById<SysTeamDungeonVo>(vo.id);
                    SysMapVo map = BaseDataMgr.instance.GetDataById<SysMapVo>(vo.id);
                    NGUITools.FindInChild<UILabel>(tab.gameObject, "hightlight/label").text = teamCopyDataVo.group_name;
                    NGUITools.FindInChild<UILabel>(tab.gameObject, "background/label").text = teamCopyDataVo.group_name;
                    tab.onStateChange = OnTabChange;
                    // The first group the player is under-levelled for, or the last group, sets
                    // the default once. Example with three groups and the player meeting the level
                    // of groups 1 and 2 only: at i = 3 the level is too low, so group = 2. If all
                    // three are met, i = 3 sets group = 3; if even group 1 is too high, group = 0.
                    if (MeVo.instance.Level < map.lvl || i == count)
                    {
                        if (Singleton<TeamCopyMode>.Instance.group == -1)
                        {
                            if (i == count && MeVo.instance.Level >= map.lvl)
                            {
                                Singleton<TeamCopyMode>.Instance.group = i;
                            }
                            else
                            {
                                Singleton<TeamCopyMode>.Instance.group = i - 1;
                            }

                        }
                    }
                }
            }
            tabList.Reposition();
        }

        private void OnTabChange(bool state)
        {
            // Only the tab turning on triggers a change; the tab turning off is ignored.
            if (state)
            {
                ChangeGroup(int.Parse(UIToggle.current.name));
            }
        }

        /// <summary>
        /// Shows the dungeons of a group and selects one; move is the index to select, and 0 means
        /// choose by the recommendation rule.
        /// </summary>
        private void ChangeGroup(int group, int move = 0)
        {
            Singleton<TeamCopyMode>.Instance.group = group;
            List<PCustomDataType.PTeamDungeon> items;
            Singleton<TeamCopyMode>.Instance.dungeonDic.TryGetValue(Singleton<TeamCopyMode>.Instance.group, out items);
            // An unknown or empty group leaves the list as it was, though group has already been
            // stored.
            if (items == null || items.Count == 0)
                return;
            int count = items.Count;
            for (int i = count; i < this._itemList.itemList.Count; i++)
            {
                _itemList.itemList[i].SetActive(false);
            }
            for (int i = 0; i < count; i++)
            {
                TeamCopyItem copyItem = _itemList.GetPoolItem<TeamCopyItem>(i);
                copyItem.Set(items[i]);
            }
            this._itemList.Reposition();
            labTime.text = ColorConst.Color4Text(LanguageManager.GetWord("TeamCopyView_500")) + ColorConst.Color1Text(Singleton<TeamCopyMode>.Instance.remainTime + "/" + Singleton<TeamCopyMode>.Instance.maxTime);
            // When the shown group is the recommended one, the list is scrolled to NextCount and
            // that entry is selected; NextCount must be a valid index into the pooled list.
            if (group == Singleton<TeamCopyMode>.Instance.NextGroup && move == 0)//如果当前显示的正是推荐的组
            {
                this.LeftOn(Singleton<TeamCopyMode>.Instance.NextCount);

                this.ChangeSelectItem(_itemList.itemList[Singleton<TeamCopyMode>.Instance.NextCount].GetComponent<TeamCopyItem>());
            }
            else if (group != Singleton<TeamCopyMode>.Instance.NextGroup && move == 0)
            {
                // Any other group with move == 0 selects its first entry.
                this.ChangeSelectItem(_itemList.itemList[0].GetComponent<TeamCopyItem>());
            }
            else
            {
                // A non-zero move selects that entry directly, without scrolling.
                this.ChangeSelectItem(_itemList.itemList[move].GetComponent<TeamCopyItem>());
            }
        }

        private void UpdateItemList()
        {
            // Tabs must be built first, because OpenTheNextCopy indexes tabList.itemList.
            ResetTab();
            OpenTheNextCopy();
        }

        private void OpenTheNextCopy()
        {
            if (tabList.itemList.Count > 0)
            {
                // A remembered last dungeon wins: GetCopyGroupByID yields its group and its index,
                // used as group and move. No tab is toggled on in this case.
                if (Singleton<TeamCopyMode>.Instance.LastTeamCopyID != 0)
                {
                    List<int> group = Singleton<TeamCopyMode>.Instance.GetCopyGroupByID(Singleton<TeamCopyMode>.Instance.LastTeamCopyID);
                    ChangeGroup(group[0], group[1]);
                }
                else if (Singleton<TeamCopyMode>.Instance.NextGroup == 0)
                {
                    tabList.itemList[0].GetComponent<UIToggle>().value = true;
                    ChangeGroup(1);
                }
                else
                {
                    // Otherwise the tab for the recommended group is turned on; tabs are 0-based
                    // while groups start at 1.
                    tabList.itemList[Singleton<TeamCopyMode>.Instance.NextGroup - 1].GetComponent<UIToggle>().value = true;
                    ChangeGroup(Singleton<TeamCopyMode>.Instance.NextGroup);
                }
            }
        }
        /// <param name="pos">0-5</param>
        private void LeftOn(int pos)
        {
            // Animates the list with a spring of strength 8 to the offset for pos; skipped if the
            // scroll view or its panel is missing.
            if (this.copyListScrollView != null && this.copyListScrollView.panel != null)
            {
                Vector3 p = GetVector3Pos(pos);
                SpringPanel.Begin(this.copyListScrollView.panel.cachedGameObject, p, 8f);
            }
        }
        /// <summary>
        /// 获取选中的boss在ui上的位置，坐标
        /// </summary>
        public Vector3 GetVector3Pos(int pos)
        {
            // Returns a fixed offset for each pos from 0 to 5 and the zero vector for any other
            // value.
            Vector3 p = new Vector3(0, 0, 0);
            switch (pos)
            {
                case 0:
                    p = new Vector3(-149, -6, 0);
                    break;
                case 1:
                    p = new Vector3(-210, -6, 0);
                    break;
                case 2:
                    p = new Vector3(-405, -6, 0);
                    break;
                case 3:
                    p = new Vector3(-655, -6, 0);
                    break;
                case 4:
                    p = new Vector3(-880, -6, 0);
                    break;
                case 5:
                    p = new Vector3(-928, -6, 0);
                    break;
            }
            return p;
        }

        private void ChangeSelectItem(TeamCopyItem item)
        {
            // The old entry is always deselected, even if the new one cannot be selected.
            if (this.selectCopyItem != null)
            {
                this.selectCopyItem.Selected(false);
                this.selectCopyItem = null;
            }
            // A closed entry leaves nothing selected, so the action buttons then do nothing.
            if (item.IsOpen)
            {
                this.selectCopyItem = item;
                this.selectCopyItem.Selected(true);
            }
        }

        private void AutoSelectItem()
        {
            // As soon as any entry is open, the first entry is passed to ChangeSelectItem, which
            // selects it only if it is itself open.
            if (this._itemList.itemList.Count > 0)
            {
                for (int i = 0; i < _itemList.itemList.Count; i++)
                {
                    TeamCopyItem copyItem = _itemList.itemList[i].GetComponent<TeamCopyItem>();
                    if (copyItem.IsOpen)
                    {
                        TeamCopyItem first = _itemList.itemList[0].GetComponent<TeamCopyItem>();
                        this.ChangeSelectItem(first);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Called from outside when the player taps an entry.
        /// </summary>
        public void ClickSelectItem(TeamCopyItem item)
        {
            this.ChangeSelectItem(item);
        }

        public override void RegisterUpdateHandler()
        {
            // Both models feed the same handler; CancelUpdateHandler removes the same two
            // subscriptions, and the two must stay paired.
            Singleton<TeamCopyMode>.Instance.dataUpdated += this.UpdateTeamCopyView;
            Singleton<TeamMode>.Instance.dataUpdated += this.UpdateTeamCopyView;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<TeamCopyMode>.Instance.dataUpdated -= this.UpdateTeamCopyView;
            Singleton<TeamMode>.Instance.dataUpdated -= this.UpdateTeamCopyView;
        }

        private void UpdateTeamCopyView(object sender, int code)
        {
            // Every handled code also refreshes the Go button, since team membership can change
            // with any update; codes not listed are ignored.
            switch (code)
            {
                case 2:
                    // Code 2 opens the matching popup, whose cancel callback cancels the match and
                    // closes the popup.
                    Singleton<MatchingView>.Instance.OpenView(() =>
                    {
                        Singleton<TeamCopyMode>.Instance.CancelMatch();
                        Singleton<MatchingView>.Instance.CloseView();
                    });
                    Singleton<MatchingView>.Instance.content = LanguageManager.GetWord("TeamCopyView_700");
                    btn_Go.SetActive(Singleton<TeamMode>.Instance.MyTeamInfo != null);
                    break;
                case 3:
                    // Code 3 closes the matching popup.
                    Singleton<MatchingView>.Instance.CloseView();
                    btn_Go.SetActive(Singleton<TeamMode>.Instance.MyTeamInfo != null);
                    break;
                case 1:
                    // Code 1 rebuilds the tabs and the dungeon list.
                    UpdateItemList();
                    btn_Go.SetActive(Singleton<TeamMode>.Instance.MyTeamInfo != null);
                    break;
                case 9:
                    UpdateTip();
                    btn_Go.SetActive(Singleton<TeamMode>.Instance.MyTeamInfo != null);
                    break;
                case 10:
                    showZanNum();
                    btn_Go.SetActive(Singleton<TeamMode>.Instance.MyTeamInfo != null);
                    break;
                case 11:
                    showZanNum();
                    btn_Go.SetActive(Singleton<TeamMode>.Instance.MyTeamInfo != null);
                    break;
                case 1222:
                    // Code 1222 only refreshes the Go button.
                    btn_Go.SetActive(Singleton<TeamMode>.Instance.MyTeamInfo != null);
                    break;
            }
        }

        protected override void HandleAfterOpenView()
        {
            // Shows the tip at once and asks the mode for dungeon info; the list itself is filled
            // later by UpdateTeamCopyView.
            UpdateTip();
            Singleton<TeamCopyMode>.Instance.GetTeamCopyInfo();
            // If the match view was already open it is opened again.
            if (Singleton<TeamCopyMatchView>.Instance.IsOpened)
            {
                Singleton<TeamCopyMatchView>.Instance.OpenView();
            }
        }

        private void UpdateTip()
        {
            // Chooses between the two tip texts depending on whether IsDoubleTime is set.
            if (Singleton<TeamCopyMode>.Instance.IsDoubleTime)
            {
                labTip.text = ColorConst.Color4Text(DifferentManager.instance.GetTeamCopyDoubleText());
            }
            else
            {
                labTip.text = ColorConst.Color4Text(DifferentManager.instance.GetTeamCopyDoubleText2());
            }
        }

        private void showZanNum()
        {
            uint zanCount = Singleton<TeamCopyMode>.Instance.zanNum;
            // The count is written in NGUI color markup as white text, followed by a localized
            // suffix.
            if (zanCount > 0)
            {
                NGUITools.SetActive(zanNum, true);
                zanNum.text = string.Format("[FFFFFF]{0}[-]", zanCount.ToString()) + LanguageManager.GetWord("TeamCopyView_600");
            }
        }
    }
}
