/*
 * Shows reward entries from GrouponMode in three linked NGUI lists and lets the player claim those
 * whose status is 1. UpdateData fills the left list with up to two tabs named "0" and "1", the
 * right-top list with the distinct totalCnt values of the selected type, and the right-bottom list
 * with that count's entries, each with its own reward grid. Selecting a cell in one list redraws
 * the lists to its right. The fields _type, _cnt and _curShowList hold the current selection and
 * are read by every redraw, so _curShowList must be set before any right-hand list is built. Mode
 * events refresh one claimed entry or the whole view, a timer refreshes the bottom cells every
 * second while the view is open, and UpdateHHd redraws the "hhd" markers after each change.
 */
namespace Assets.Scripts.com.game.module.Groupon
{
    using global::com.game.data;
    using global::com.game.module.General;
    using global::com.game.module.test;
    using global::com.game.utils;
    using UnityEngine;
    using System;
    using Com.Game.Module.Manager;
    using System.Collections.Generic;
    using global::com.game.manager;
    using Com.Game.Module.Waiting;
    using Com.Game.Module.Role;
    using global::com.game.consts;
    using Assets.Scripts.com.game.consts;
    using PCustomDataType;
    using global::com.game.module.SystemData;

    class GrouponView : BaseView<GrouponView>
    {

        UIGrid _gridLeft;
        UIGrid _gridRightTop;
        UIGrid _gridRightBottom;
        UIGrid _gridReward;

        UIScrollView _svLeft;
        UIScrollView _svRightBottom;
        UIScrollView _svRightTop;

        UILabel _lblTitle;
        UILabel _lblPaySum;
        UILabel _lblPayLink;
        Button _btnPayLink;

        /// <summary>
        /// Entries of the selected type, keyed by entry id; UpdateBottomView looks up cell names
        /// here, so it must be filled before the bottom list is drawn.
        /// </summary>
        Dictionary<uint, PGroupon> _curShowList;
        /// <summary>
        /// Selected left tab, 0 or 1, parsed from the tab name; it starts at 0, so the first
        /// UpdateData shows type 0 entries.
        /// </summary>
        byte _type;
        /// <summary>
        /// totalCnt of the selected right-top cell, set in SetRightBottomView and used to redraw
        /// the same bucket after a claim or a timer tick.
        /// </summary>
        uint _cnt;
        uint _id;

        public override string url
        {
            get
            {
                return "UI/Groupon/Groupon.assetbundle";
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

        public override bool isDestroy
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
                return 297;
            }
        }

        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = (e) => CloseView();

            _lblTitle = FindInChild<UILabel>("title");
            _lblPaySum = FindInChild<UILabel>("topview/pay_sum");
            _lblPayLink = FindInChild<UILabel>("topview/pay_link");

            _svLeft = FindInChild<UIScrollView>("left");
            _svRightBottom = FindInChild<UIScrollView>("right_bottom");
            _svRightTop = FindInChild<UIScrollView>("right_top");

            _gridLeft = FindInChild<UIGrid>("left/grid");
            _gridRightBottom = FindInChild<UIGrid>("right_bottom/grid");
            _gridRightTop = FindInChild<UIGrid>("right_top/grid");
            _gridReward = FindInChild<UIGrid>("right_bottom/grid/groupon/reward/grid");
            _lblPaySum = FindInChild<UILabel>("topview/pay_sum");
            _lblPayLink = FindInChild<UILabel>("topview/pay_link");
            _btnPayLink = FindInChild<Button>("topview/pay_link");
        }

        public override void OpenView()
        {
            base.OpenView();
        }

        public override void RegisterUpdateHandler()
        {
            // Each handler added here is removed in CancelUpdateHandler; without that, the
            // singleton modes would keep calling into a closed view.
            Singleton<GrouponMode>.Instance.dataUpdatedWithParam += DataUpdateWithParam;
            Singleton<RoleMode>.Instance.dataUpdated += UpdateRoleDataHandler;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<GrouponMode>.Instance.dataUpdatedWithParam -= DataUpdateWithParam;
            Singleton<RoleMode>.Instance.dataUpdated -= UpdateRoleDataHandler;
        }

        void UpdateRoleDataHandler(object sender, int code)
        {
            // On the upgrade code only GrouponMode.showBtn is called; the lists here are not
            // redrawn.
            if (Singleton<RoleMode>.Instance.PLAYER_UPGRADE_INFO == code)
            {
                Singleton<GrouponMode>.Instance.showBtn();
            }
        }

        private void DataUpdateWithParam(object sender, int code, object param)
        {
            // Events from other senders are ignored. Code 1 carries the id of one entry whose
            // reward was claimed, and code 2 asks for a full rebuild.
            if (sender == Singleton<GrouponMode>.Instance)
            {
                if (code == 1)
                {
                    // The matching entry is marked 2 in _curShowList directly; the bottom list and
                    // markers are redrawn only when its totalCnt and type equal _cnt and _type, so
                    // a claim in another bucket changes the data but nothing on screen.
                    uint id = (uint)param;
                    foreach (var p in _curShowList.Values)
                    {
                        if (id == p.id)
                        {
                            p.status = 2;
                            if (_cnt == p.totalCnt && _type == p.type)
                            {
                                SetRightBottomView(p.totalCnt);
                                UpdateHHd();
                            }
                            break;
                        }
                    }
                }
                else if (code == 2)
                {
                    UpdateData();
                }
            }
        }

        /// <summary>
        /// Clears every marker in the left and right-top lists, then shows markers only for entries
        /// with status 1: on the left tab of their type, and on the right-top cell of their
        /// totalCnt when that type is selected. The dictionary skips a (type, totalCnt) pair once
        /// it is marked, so ten ready entries in one bucket set each marker once.
        /// </summary>
        void UpdateHHd()
        {
            int i = 0;
            GameObject go;
            for (i = 0; i < _gridLeft.transform.childCount; ++i)
            {
                go = _gridLeft.transform.GetChild(i).gameObject;
                NGUITools.SetActive(NGUITools.FindInChild<UISprite>(go, "hhd"), false);
            }

            for (i = 0; i < _gridRightTop.transform.childCount; ++i)
            {
                go = _gridRightTop.transform.GetChild(i).gameObject;
                NGUITools.SetActive(NGUITools.FindInChild<UISprite>(go, "hhd"), false);
            }

            var list = Singleton<GrouponMode>.Instance.GrouponList;
            Dictionary<global::com.game.Public.core.Tuple<uint, uint>, bool> dic = new Dictionary<global::com.game.Public.core.Tuple<uint,uint>,bool>();
            foreach (var p in list)
            {
                var tag = new global::com.game.Public.core.Tuple<uint, uint>(p.type, p.totalCnt);
                if (dic.ContainsKey(tag)) continue;

                if (p.status == 1)
                {
                    SetLeftHHdView(p.type, true);
                    if (p.type == _type)
                        SetRightTopHHdView(p.totalCnt, true);
                    dic[tag] = true;
                }
            }
        }

        void SetLeftHHdView(byte type, bool show)
        {
            int i = 0;
            GameObject go;
            for (i = 0; i < _gridLeft.transform.childCount; ++i)
            {
                go = _gridLeft.transform.GetChild(i).gameObject;
                // Tabs are named "0" and "1" in SetLeftGridView, so a type outside those names
                // matches no cell and nothing changes.
                if (go.name == type.ToString())
                {
                    NGUITools.SetActive(NGUITools.FindInChild<UISprite>(go, "hhd"), show);
                    break;
                }
            }
        }

        void SetRightTopHHdView(uint tag, bool show)
        {
            int i = 0;
            GameObject go;
            for (i = 0; i < _gridRightTop.transform.childCount; ++i)
            {
                go = _gridRightTop.transform.GetChild(i).gameObject;
                // Right-top cells are named by their totalCnt in SetRightTopViewCell, which is how
                // the count finds its cell.
                if (go.name == tag.ToString())
                {
                    NGUITools.SetActive(NGUITools.FindInChild<UISprite>(go, "hhd"), show);
                    break;
                }
            }
        }

        void swap<T>(ref T t1, ref T t2)
        {
            T t = t1;
            t1 = t2;
            t2 = t;
        }

        void SetLeftGridView()
        {
            // Child 0 is the template: it is hidden and kept, every other child is removed, and
            // new tabs are cloned from it.
            GameObject go = _gridLeft.transform.GetChild(0).gameObject;
            go.SetActive(false);

            int cnt = _gridLeft.transform.childCount;
            for (int i = 1; i < cnt; ++i)
            {
                // Always index 1, relying on NGUITools.Destroy detaching each child at once so the
                // next one moves into that slot; child 0 is never removed.
                NGUITools.Destroy(_gridLeft.transform.GetChild(1).gameObject);
            }
            bool IsFirst = true;
            // Tab "0" depends on the paysum tag and tab "1" on the count tag; whichever is added
            // first starts selected, so with only the count tag shown, tab "1" is selected.
            if (Singleton<GrouponMode>.Instance.ShowTagByType(TLP_TAG.TLP_PAYSUM))
            {
                // Each new tab is cloned from go, which after the first clone is the earlier tab
                // rather than the template.
                go = NGUITools.AddChild(_gridLeft.gameObject, go);
                string content = LanguageManager.GetWord("GrouponView_0");
                SetLeftGridCell(go, IsFirst, "0", content);
                IsFirst = false;
            }
            if (Singleton<GrouponMode>.Instance.ShowTagByType(TLP_TAG.TLP_CNT))
            {
                go = NGUITools.AddChild(_gridLeft.gameObject, go);
                string content = LanguageManager.GetWord("GrouponView_1");
                SetLeftGridCell(go, IsFirst, "1", content);
            }
            // The scroll view is reset now and again after the grid repositions, because
            // repositionNow is only handled on the grid's next update.
            _gridLeft.onReposition += _svLeft.ResetPosition;
            _gridLeft.repositionNow = true;
            _svLeft.ResetPosition();
        }

        /// <summary>
        /// Returns each distinct totalCnt in _curShowList once, in first-seen order, and
        /// SetRightTopView sorts it; for counts 10, 5, 10 the result is [10, 5].
        /// </summary>
        List<uint> getCntList()
        {
            var cntList = new List<uint>();
            foreach (var p in _curShowList.Values)
            {
                if (!cntList.Contains(p.totalCnt))
                {
                    cntList.Add(p.totalCnt);
                }
            }
            return cntList;
        }

        void SetLeftGridCell(GameObject go, bool IsFirst, string name, string content)
        {
            go.SetActive(true);
            go.name = name;
            NGUITools.FindInChild<UILabel>(go, "content").text = content;
            // The background sprite shows on unselected tabs and is hidden on the selected one.
            NGUITools.SetActive(NGUITools.FindInChild<UISprite>(go, "background"), !IsFirst);
            var comp = go.GetComponent<UIToggle>();
            comp.value = IsFirst;
            comp.onStateChange = OnLeftViewCellClick;
        }

        void OnLeftViewCellClick(bool state)
        {
            // UIToggle.current is the toggle whose state is changing, so one handler serves every
            // tab.
            GameObject go = UIToggle.current.gameObject;
            NGUITools.SetActive(NGUITools.FindInChild<UISprite>(go, "background"), !state);

            if (state)
            {
                // The tab name "0" or "1" becomes _type; rebuilding the right-top list then
                // selects its first count, which in turn draws the bottom list.
                _type = (byte)(System.Convert.ToSByte(go.name));
                var cntList = Singleton<GrouponMode>.Instance.getTypesByCnt(_type);
                _curShowList = Singleton<GrouponMode>.Instance.getGrouponList(_type);
                SetRightTopView(cntList);
                UpdateHHd();
            }
        }

        void SetRightTopView(List<uint> cntList)
        {
            bool IsFirst = true;
            // Ascending order puts the smallest count first, and the first cell is the selected
            // one: for [20, 5, 10], cell "5" is highlighted and its entries are drawn below.
            cntList.Sort();
            // With no counts, the template is hidden and the bottom list is left as it was.
            if (cntList.Count == 0)
            {
                _gridRightTop.transform.GetChild(0).gameObject.SetActive(false);
                return;
            }
            GameObject go = _gridRightTop.transform.GetChild(0).gameObject;
            go.SetActive(true);
            int i = 0;
            for (; i < cntList.Count; ++i)
            {
                uint cnt = cntList[i];
                // Existing children are reused in order and only missing ones are cloned; index 0
                // always takes the reuse branch because a child is always kept, so IsFirst is
                // cleared there.
                if (i < _gridRightTop.transform.childCount)
                {
                    go = _gridRightTop.transform.GetChild(i).gameObject;
                    SetRightTopViewCell(go, IsFirst, cnt);
                    IsFirst = false;
                }
                else
                {
                    go = NGUITools.AddChild(_gridRightTop.gameObject, go);
                    SetRightTopViewCell(go, IsFirst, cnt);
                }
            }

            // Leftover cells are removed from index start on each pass; with five cells and two
            // counts, three passes each destroy the cell now at index 2, and a child is destroyed
            // only while more than one remains.
            int start = i;
            for (int end = _gridRightTop.transform.childCount; i < end; ++i)
            {
                if (_gridRightTop.transform.childCount > 1)
                {
                    NGUITools.Destroy(_gridRightTop.transform.GetChild(start).gameObject);
                }
                else
                {
                    _gridRightTop.transform.GetChild(start).gameObject.SetActive(false);
                }
            }
            _gridRightTop.onReposition += _svRightTop.ResetPosition;
            _gridRightTop.repositionNow = true;
            _svRightTop.ResetPosition();
        }

        void SetRightTopViewCell(GameObject go, bool first, uint cnt)
        {
            // The cell name holds the count, which the click handler and SetRightTopHHdView parse
            // back.
            go.name = cnt.ToString();
            string content = string.Format(LanguageManager.GetWord("GrouponView_Cnt"), cnt);
            NGUITools.FindInChild<UILabel>(go, "highlight/content").text = content;
            // Both labels get the same text because only one of background and highlight is
            // visible at a time.
            NGUITools.FindInChild<UILabel>(go, "background/content").text = content;

            NGUITools.SetActive(NGUITools.FindInChild<UISprite>(go, "background"), !first);
            NGUITools.SetActive(NGUITools.FindInChild<UISprite>(go, "highlight"), first);

            UIToggle toggle = go.GetComponent<UIToggle>();
            toggle.onStateChange = OnRightTopViewCellClick;
            toggle.value = first;

            // Only the first cell draws the bottom list, so building the list shows the entries
            // for the smallest count.
            if (first)
            {
                SetRightBottomView(cnt);
                UpdateHHd();
            }
        }

        void OnRightTopViewCellClick(bool state)
        {
            GameObject go = UIToggle.current.gameObject;
            NGUITools.SetActive(NGUITools.FindInChild<UISprite>(go, "background"), !state);
            NGUITools.SetActive(NGUITools.FindInChild<UISprite>(go, "highlight"), state);
            if (state)
            {
                // The count is read back from the cell name set in SetRightTopViewCell.
                uint cnt = System.Convert.ToUInt32(go.name);
                SetRightBottomView(cnt);
                // Each opened count's name is recorded once in GrouponMode.firstOpenList;
                // HandleBeforeCloseView adds the rest when the view closes.
                if (!Singleton<GrouponMode>.Instance.firstOpenList.Contains((go.name)))
                {
                    Singleton<GrouponMode>.Instance.firstOpenList.Add((go.name));
                }
                UpdateHHd();
            }
        }

        /// <summary>
        /// Fills the bottom list with the entries of _curShowList whose totalCnt equals cnt, and
        /// keeps cnt in _cnt for later redraws.
        /// </summary>
        void SetRightBottomView(uint cnt)
        {
            _cnt = cnt;
            List<PGroupon> list = new List<PGroupon>();
            foreach (var p in _curShowList.Values)
            {
                if (p.totalCnt == cnt)
                {
                    list.Add(p);
                }
            }
            // Status 1 is mapped to -1 so ready entries come first, then status 0, then 2, and
            // equal keys are ordered by totalPaysum ascending. For (status 2, sum 50), (1, 300),
            // (0, 100), (1, 100), the order is (1, 100), (1, 300), (0, 100), (2, 50).
            list.Sort((p1, p2) =>
                {
                    int a = p1.status == 1 ? -1 : p1.status;
                    int b = p2.status == 1 ? -1 : p2.status;
                    // The uint difference wraps and the cast back to int restores the sign, so 100
                    // - 300 becomes -200; this holds while the two sums differ by less than 2^31.
                    if (a == b)
                        return (int)(p1.totalPaysum - p2.totalPaysum);
                    else
                        return a - b;
                });
            bool IsFirst = true;
            // The template is hidden first, and UpdateRightBottomViewCell2 activates every cell
            // that gets an entry, so an empty list leaves a single hidden cell.
            GameObject go = _gridRightBottom.transform.GetChild(0).gameObject;
            go.SetActive(false);
            int i = 0;
            for (; i < list.Count; ++i)
            {
                PGroupon p = list[i];
                if (i < _gridRightBottom.transform.childCount)
                {
                    go = _gridRightBottom.transform.GetChild(i).gameObject;
                    SetRightBottomViewCell(go, p, IsFirst);
                    IsFirst = false;
                }
                else
                {
                    go = NGUITools.AddChild(_gridRightBottom.gameObject, go);
                    SetRightBottomViewCell(go, p, IsFirst);
                }
            }
            // Surplus cells are removed as in SetRightTopView, keeping at least one child to clone
            // from.
            int start = i;
            for (int end = _gridRightBottom.transform.childCount; i < end; ++i)
            {
                if (_gridRightBottom.transform.childCount > 1)
                {
                    NGUITools.Destroy(_gridRightBottom.transform.GetChild(start).gameObject);
                }
                else
                {
                    _gridRightBottom.transform.GetChild(start).gameObject.SetActive(false);
                }
            }
            _gridRightBottom.onReposition += _svRightBottom.ResetPosition;
            _gridRightBottom.repositionNow = true;
            _svRightBottom.ResetPosition();
        }

        void SetRightBottomViewCell(GameObject go, PGroupon p, bool first)
        {
            // Naming the cell by entry id lets UpdateBottomView and the click handler find the
            // entry again.
            go.name = p.id.ToString();
            NGUITools.SetActive(NGUITools.FindInChild<UISprite>(go, "background"), !first);
            NGUITools.SetActive(NGUITools.FindInChild<UISprite>(go, "highlight"), first);
            // This reward grid belongs to the cell, so each cell draws its own rewards.
            var _gridReward = NGUITools.FindInChild<UIGrid>(go, "reward/grid");
            SetRewardView(_gridReward, p.rewards);

            UpdateRightBottomViewCell2(go, p);
            var comp = go.GetComponent<UIToggle>();
            comp.value = first;
            comp.onStateChange = OnRightBottomViewCellClick;
        }

        void OnRightBottomViewCellClick(bool state)
        {
            GameObject go = UIToggle.current.gameObject;
            NGUITools.SetActive(NGUITools.FindInChild<UISprite>(go, "background"), !state);
            NGUITools.SetActive(NGUITools.FindInChild<UISprite>(go, "highlight"), state);
            if (state)
            {
                // On selection, the entry is fetched again from GrouponMode by the id in the cell
                // name, and the whole cell is redrawn highlighted with that data.
                PGroupon p = Singleton<GrouponMode>.Instance.GetGrouponById(Convert.ToUInt32(go.name));
                SetRightBottomViewCell(go, p, state);
            }
        }

        void OnClickBtnGet(uint id)
        {
            // Only sends the claim request; the cell changes when DataUpdateWithParam receives
            // code 1 with this id.
            Singleton<GrouponControl>.Instance.GetReward(id);
        }

        void SetRewardView(UIGrid gridReward, List<PKeyValue> list)
        {
            // Child 0 gets an ItemContainer if it lacks one, so every clone made from a cell
            // carries one too.
            GameObject go = gridReward.transform.GetChild(0).gameObject;
            if (NGUITools.FindInChild<ItemContainer>(go, null) == null)
            {
                go.AddComponent<ItemContainer>();
            }
            //多余的隐藏，不足的添加
            var childCnt = gridReward.transform.childCount;
            int i = 0;
            // Each reward key and amount fills one cell, reusing existing children and cloning the
            // rest; three rewards in a grid of one child add two clones.
            for (; i < list.Count; ++i)
            {
                PKeyValue p = list[i];
                if (i < childCnt)
                {
                    go = gridReward.transform.GetChild(i).gameObject;
                }
                else
                {
                    go = NGUITools.AddChild(gridReward.gameObject, go);
                }
                go.SetActive(true);
                ItemContainer ic = go.GetComponent<ItemContainer>();
                ic.initContainer();
                ic.setGoods(p.key, 0, true);
                ic.setItemCount(p.val, true, false);
                ic.updateGoodsSprite(true);
            }
            //多余的隐藏
            for (; i < gridReward.transform.childCount; ++i)
            {
                // Children beyond the reward count are hidden rather than destroyed, so a later
                // draw of this grid can reuse them.
                gridReward.transform.GetChild(i).gameObject.SetActive(false);
            }
            gridReward.repositionNow = true;
        }

        void SetRewardViewCell(GameObject go, PKeyValue p)
        {
            // Draws one reward cell directly: the icon comes from the item table, or from the
            // equipment table when the key is not an item, and the label shows the amount.
            go.name = p.key.ToString();
            UISprite sp = NGUITools.FindInChild<UISprite>(go, "icon");
            sp.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            SysItemVo itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(p.key);
            if (itemVo == null)
            {
                SysEquipVo equipVo = BaseDataMgr.instance.getEquipVo(p.key);
                sp.spriteName = equipVo.icon.ToString();
            }
            else
            {
                sp.spriteName = itemVo.icon.ToString();
            }
            UILabel lbl = NGUITools.FindInChild<UILabel>(go, "cnt");
            lbl.text = p.val.ToString();
        }

        protected override void HandleAfterOpenView()
        {
            if (Singleton<WaitingView>.Instance.IsOpened)
            {
                Singleton<WaitingView>.Instance.CloseView();
            }
            // Clears the first-open flag, requests fresh info through GrouponControl, then draws
            // at once from the data GrouponMode already holds, without waiting for the reply.
            Singleton<GrouponMode>.Instance.isFirstOpen = false;
            Singleton<GrouponControl>.Instance.GetInfo();
            UpdateData();
        }

        protected override void HandleBeforeCloseView()
        {
            base.HandleBeforeCloseView();
            // Every count still listed is recorded in firstOpenList on close, including counts
            // that were never selected.
            for (int i = 0; i < _gridRightTop.transform.childCount; ++i)
            {
                GameObject go = _gridRightTop.transform.GetChild(i).gameObject;
                if (!Singleton<GrouponMode>.Instance.firstOpenList.Contains(go.name))
                {
                    Singleton<GrouponMode>.Instance.firstOpenList.Add(go.name);
                }
            }
        }

        void UpdateData()
        {
            // With no entries at all, the view closes itself instead of drawing empty lists.
            if (Singleton<GrouponMode>.Instance.GrouponList.Count == 0)
            {
                CloseView();
                return;
            }
            // _curShowList must be set before the grids, because getCntList and the right-top list
            // read it; a tab click builds counts through getTypesByCnt instead.
            _curShowList = Singleton<GrouponMode>.Instance.getGrouponList(_type);
            SetLeftGridView();
            List<uint> cntList = getCntList();
            SetRightTopView(cntList);
            _lblPayLink.text = string.Format(LanguageManager.GetWord("GrouponView_Top_PayLink"));

            _btnPayLink.onClick = e =>
            {
                UIGuideConst.openByUIGuideID(41);
            };
            UpdateHHd();

            // Starts the bottom refresh loop after 0.3 seconds; UpdateBottomView then reschedules
            // itself every second.
            vp_Timer.In(0.3f, UpdateBottomView);
        }

        void UpdateBottomView()
        {
            // The loop ends here once the view is no longer open, because nothing is rescheduled.
            if (!IsOpened)
            {
                return;
            }
            for (int i = 0; i < _gridRightBottom.transform.childCount; ++i)
            {
                GameObject go = _gridRightBottom.transform.GetChild(i).gameObject;
                uint id = Convert.ToUInt32(go.name);
                // If a cell's id has left _curShowList, the bottom list is rebuilt from _cnt and
                // the pass stops, since the rebuild renames and reorders the cells being walked.
                if (!_curShowList.ContainsKey(id))
                {
                    SetRightBottomView(_cnt);
                    break;
                }
                PGroupon p = _curShowList[id];
                // Otherwise only the cell's text, button and remaining time are refreshed, which
                // keeps the countdown current.
                UpdateRightBottomViewCell2(go, p);
            }
            vp_Timer.In(1, UpdateBottomView);
        }

        void UpdateRightBottomViewCell2(GameObject go, PGroupon p)
        {
            // Status 0 gets one colour tag and status 1 or above the other; it is passed as the
            // last format argument.
            string wordKey = "GrouponView_Cell_Content";
            go.SetActive(true);
            string color = "[ee0001]";
            if (p.status >= 1)
                color = "[1aba00]";
            string content;
            // Sums 0 and 1 use the variant keys with "_0" or "_1" appended, which take no paysum
            // argument; any other sum uses the base key with totalPaysum as the second argument.
            if (p.totalPaysum == 0 || p.totalPaysum == 1)
            {
                wordKey += "_" + p.totalPaysum;
                content = string.Format(LanguageManager.GetWord(wordKey), p.totalCnt, p.cnt, p.totalCnt, color);
            }
            else
                content = string.Format(LanguageManager.GetWord(wordKey), p.totalCnt, p.totalPaysum, p.cnt, p.totalCnt, color);
            NGUITools.FindInChild<UILabel>(go, "content").text = content;
            UISprite iconSp = NGUITools.FindInChild<UISprite>(go, "geticon");
            Button button = NGUITools.FindInChild<Button>(go, "btn_get");
            UILabel labelRestTime = NGUITools.FindInChild<UILabel>(go, "rest_time");
            // The top pay-sum label is set for every cell drawn, so it shows the paysum of the
            // last cell drawn.
            _lblPaySum.text = string.Format(LanguageManager.GetWord("GrouponView_Top_PaySum"), p.paysum);
            // Status 2 shows the claimed icon and hides the button and the time label.
            if (p.status == 2)
            {
                NGUITools.SetActive(iconSp, true);
                button.SetActive(false);
                NGUITools.SetActive(labelRestTime, false);
            }
            else if (p.status == 1) //就绪
            {
                NGUITools.SetActive(iconSp, false);
                button.SetActive(true);
                button.isEnabled = true;
                // The handler captures this entry's id and replaces any earlier handler on a
                // reused cell.
                button.onClick = e =>
                    {
                        OnClickBtnGet(p.id);
                    };
                NGUITools.SetActive(labelRestTime, false);
            }
            else
            {
                // Any other status shows a disabled button and the remaining-time label.
                NGUITools.SetActive(iconSp, false);
                button.SetActive(true);
                button.isEnabled = false;
                NGUITools.SetActive(labelRestTime, true);
                // Remaining seconds are restTime minus the server timestamp, floored at 0:
                // restTime 1000 at timestamp 400 gives 600.
                int timeRest = Math.Max(0, (int)p.restTime - ServerTime.Instance.Timestamp);
                // The time label is hidden once the time reaches 0, and for any status other than
                // 0 that reaches this branch.
                if (timeRest == 0 || p.status != 0)
                {
                    NGUITools.SetActive(NGUITools.FindInChild<UILabel>(go, "rest_time"), false);
                }
                else
                {
                    var time = string.Format(LanguageManager.GetWord("GrouponView_Rest_Time") + TimeUtil.GetTimeDdHhmmNew2(timeRest));
                    NGUITools.FindInChild<UILabel>(go, "rest_time").text = time;
                }
            }
        }
    }
}
