/*
 * Lets the player edit a team's level range and target map, and sends a map change only when
 * something differs from the stored team info. On open, HandleAfterOpenView copies the team's
 * range and map into the clamped level properties, builds one row per map from a pool of cloned
 * template objects, and after short timers checks the current map's header, expands its children
 * and springs the scroll panel toward that header. Header rows, whose map id is 0, open and close
 * their child rows through toggle callbacks that share indexName, curMap and selectMapID. OnOk
 * reads those fields back when the view is confirmed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.game.module.test;
using com.game.consts;

namespace com.game.module.Team
{
    class TeamSetView : BaseView<TeamSetView>
    {
        private UITable mapListTable;
        private GameObject mapListMode;
        private Button btn_ld;
        private Button btn_li;
        private Button btn_hd;
        private Button btn_hi;
        private UILabel labLow;
        private UILabel labHight;
        private Button btn_ok;
        /// <summary>
        /// Pool of row objects reused across rebuilds; its first element is the template row
        /// itself, so the template is also shown as the first map.
        /// </summary>
        private List<GameObject> mapListObj = new List<GameObject>();
        public UIPanel panel;
        /// <summary>
        /// Panel's local y captured in Init; scroll targets are measured as offsets from this
        /// baseline.
        /// </summary>
        float initialY;
        UIGrid grid;
        int item_ShowCount;
        /// <summary>
        /// Backing fields for LowValu and HightValu; write through the properties so the label and
        /// the low-not-above-high rule stay in sync.
        /// </summary>
        ushort _lowValu;
        ushort _hightValu;

        List<TeampMap> list = new List<TeampMap>();
        /// <summary>
        /// Holds only the toggles of rows without a superMap, that is the header or top-level rows,
        /// so positions and counts derived from it ignore child rows.
        /// </summary>
        List<UIToggle> togList = new List<UIToggle>();
        /// <summary>
        /// Never set false in the shown code, so the closing AutoMoveAppointedPosionY call in
        /// UpdateMapList does not run here.
        /// </summary>
        bool isResert = true;
        /// <summary>
        /// Map id to send on confirm; set to 0 when the chosen map equals MapParser's current
        /// MapId.
        /// </summary>
        uint selectMapID;
        /// <summary>
        /// Last leaf map the player checked, used to clear its toggle once its row has been hidden.
        /// </summary>
        TeampMap curMap;
        /// <summary>
        /// Name of the header whose children are currently shown; empty means all child rows stay
        /// hidden.
        /// </summary>
        string  indexName = string.Empty;
        #region Inherit from super class.
        public override string url
        {
            get { return "UI/team/TeamSetView.assetbundle";}
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer;}
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = (GameObject o) => CloseView();
            grid = FindInChild<UIGrid>("maplist/grid");
            grid.onReposition = FindInChild<UIScrollView>("maplist").ResetPosition;
            mapListMode = FindChild("maplist/grid/0");
            mapListMode.SetActive(false);
            mapListObj.Add(mapListMode);
            btn_ld = FindInChild<Button>("lvl_low/btn_decrease");
            btn_ld.onClick = OnLowDecrease;
            btn_li = FindInChild<Button>("lvl_low/btn_increase");
            btn_li.onClick = OnLowIncrease;
            btn_hd = FindInChild<Button>("lvl_hight/btn_decrease");
            btn_hd.onClick = OnHightDecrease;
            btn_hi = FindInChild<Button>("lvl_hight/btn_increase");
            btn_hi.onClick = OnHightIncrease;
            labLow = FindInChild<UILabel>("lvl_low/use_count/Label");
            labHight = FindInChild<UILabel>("lvl_hight/use_count/Label");
            btn_ok = FindInChild<Button>("btn_ok");
            btn_ok.onClick = OnOk;
            panel = FindInChild<UIPanel>("maplist");
            grid = FindInChild<UIGrid >("maplist/grid");
            initialY = panel.transform.localPosition.y;
        }

        /// <summary>
        /// Closing first is harmless because the level and map fields live on this view object and
        /// are still readable afterwards.
        /// </summary>
        private void OnOk(GameObject go)
        {
            CloseView();
            
            if (LowValu != Singleton<TeamMode>.Instance.MyTeamInfo.minLvl || HightValu != Singleton<TeamMode>.Instance.MyTeamInfo.maxLvl || selectMapID !=Singleton<TeamMode>.Instance.MyTeamInfo.mapId)
            {
                Singleton<TeamControl>.Instance.ChangeMap(selectMapID, LowValu, HightValu);
            }
        }

        /// <summary>
        /// Clamps to 1..3000 and pushes HightValu up when needed, so low never ends above high;
        /// e.g. low 50 and high 60, then setting low to 70 raises high to 70 before storing low 70.
        /// </summary>
        ushort LowValu
        {
            set
            {
                if (value > 3000)
                {
                    value = 3000;
                }
                if (value < 1)
                {
                    value = 1;
                }
                if (HightValu < value)
                {
                    HightValu = value;
                }
                _lowValu = value;
                labLow.text = _lowValu.ToString();
            }
            get
            {
                return _lowValu;
            }
        }
        /// <summary>
        /// Mirror of LowValu: after clamping to 1..3000, a value below the current low drags low
        /// down with it. The two setters cannot loop, because each one only calls the other in the
        /// case that keeps the pair ordered.
        /// </summary>
        ushort HightValu
        {
            set
            {
                if (value > 3000)
                {
                    value = 3000;
                }
                if (value < 1)
                {
                    value = 1;
                }
                if (value < LowValu)
                {
                    LowValu = value;
                }
                _hightValu = value;
                labHight.text = _hightValu.ToString();
            }
            get
            {
                return _hightValu;
            }
        }
        void OnHightIncrease(GameObject go)
        {
            // The ushort sum cannot overflow since the value is at most 3000; 2995 + 10 becomes
            // 3005, which the setter clamps to 3000.
            HightValu = (ushort)(HightValu + 10);
        }
        void OnHightDecrease(GameObject go)
        {
            // The guard stops the ushort from wrapping below zero; 15 becomes 5, and 10 becomes 0,
            // which the setter then raises to 1.
            if (HightValu < 10)
            {
                HightValu = 1;
            }
            else
            {
                HightValu = (ushort)(HightValu - 10);
            }
            
        }
        void OnLowIncrease(GameObject go)
        {
            LowValu = (ushort)(LowValu + 10);
        }
        void OnLowDecrease(GameObject go)
        {
            if (LowValu < 10)
            {
                LowValu = 1;
            }
            else
            {
                LowValu = (ushort)(LowValu - 10);
            }
            
        }

        protected override void HandleAfterOpenView()
        {
            // Low is set before high, so if the stored max is below the stored min, the high
            // setter pulls low down to match.
            LowValu = Singleton<TeamMode>.Instance.MyTeamInfo.minLvl;
            HightValu = Singleton<TeamMode>.Instance.MyTeamInfo.maxLvl;
            selectMapID = Singleton<TeamMode>.Instance.MyTeamInfo.mapId;

            UpdateMapList(Singleton<TeamMode>.Instance.GetTeampMapList(), true);
            TeampMap tagMap = list.Find((l) => l.mapId == Singleton<TeamMode>.Instance.MyTeamInfo.mapId);
            if (tagMap.superMap != null)
            {
                // The delay lets the rows built just above exist and lay out before a header is
                // checked and scrolled to; a child map scrolls to its parent header's name.
                vp_Timer.In(0.1f, () =>
                {
                   AutoMoveAppointedPosionY(tagMap.superMap.mapName);
                });
            }
            else
            {
                vp_Timer.In(0.1f, () =>
                {
                    AutoMoveAppointedPosionY(tagMap.mapName);
                });
            }
        }

        void AutoMoveAppointedPosionY(string name)
        {
                // The index counts only header rows in togList, so it matches scroll positions
                // only while no child rows are expanded above the target.
                int index = 0;

                for (int i = 0; i < togList.Count; i++)
                {
                    if (togList[i].name == name)
                    {
                        togList[i].value = true;
                        index = i;
                        break;

                    }
                }

                ShowItem(name);
                // MoveTo treats its argument as a 1-based row number, so a miss or the first
                // header both scroll to the top.
                if (index < 1)
                {
                    index = 1;
                }

                vp_Timer.In(0.2f, () =>
                {
                    MoveTo(index);
                });
        }

        /// <summary>
        /// Activates every row backed by a map, then hides child rows whose parent name differs
        /// from the given name and checks the first child left visible. An empty name hides all
        /// children. Unlike UpdateMapList, it ignores the parent's isOpen flag and leaves surplus
        /// pooled rows untouched.
        /// </summary>
        void ShowItem(string name)
        {
            bool first = true;
            for (int j = 0; j < list.Count || j < mapListObj.Count; j++)
            {
                if (j < list.Count)
                {
                    TeampMap ts = list[j];
                    GameObject go = null;
                    if (j < mapListObj.Count)
                    {
                        go = mapListObj[j];
                    }
                    else
                    {
                        go = NGUITools.AddChild(grid.gameObject, mapListMode);
                        mapListObj.Add(go);
                    }
                    go.SetActive(true);
                    ts.obj = go;
                   
                    UIToggle tog = go.GetComponent<UIToggle>();
                    if (ts.superMap != null)
                    {
                        go.SetActive(ts.superMap.mapName == name);
                        if (go.activeSelf && first)
                        {
                            tog.value = true;
                            first = false;
                        }
                    }
                }
            }
            // Repositioning also runs the grid's onReposition hook set in Init, which resets the
            // scroll view.
            grid.Reposition();

        }
        #endregion
        void MoveTo(int itemCount)
        {
            // Row n sits n-1 cell heights below the top; e.g. with a cell height of 60 and
            // initialY 0, row 3 targets y 120. Then it is clamped, checking the lower bound first.
            float endPosY = initialY + grid.cellHeight * (itemCount - 1);
            float maxPosY = getEndY();

            if (endPosY < initialY)
            {
                endPosY = initialY;

            }
            else if (endPosY > maxPosY)
            {
                endPosY = maxPosY;
            }

            // NGUI's SpringPanel animates the panel toward the target instead of jumping; the
            // empty onFinished callback adds no behaviour.
            SpringPanel.Begin(panel.gameObject, new Vector3(panel.transform.localPosition.x, endPosY, 0), 10).onFinished = delegate{ };
        }

        float getEndY()
        {
            if (grid == null)
            {
                return initialY;
            }
            Vector2 viewSize = panel.GetViewSize();
            // Number of rows that fit in the panel view, rounded, e.g. a 300-high view with
            // 60-high cells fits 5.
            int itemCount = (int)Math.Round(viewSize.y / grid.cellHeight);
            item_ShowCount = getItemListIsShowCount(true);
            // Visible header rows beyond those that fit give the scroll limit: 8 visible with 5
            // fitting gives 3 × 60 = 180 above initialY. Fewer rows than fit give a limit below
            // initialY.
            float endPosY = (item_ShowCount - itemCount) * grid.cellHeight + initialY;
            return endPosY;
        }

        /// <summary>
        /// Counts header toggles whose own active flag equals isShow, and also leaves the result in
        /// item_ShowCount.
        /// </summary>
        int getItemListIsShowCount(bool isShow = true)
        {
            item_ShowCount = 0;
            for (int i = 0; i < togList.Count; i++)
            {
                if (togList[i].gameObject.activeSelf == isShow)
                {
                    item_ShowCount++;
                }
            }
            return item_ShowCount;
        }

        void UpdateMapList(List<TeampMap> list, bool isInit)
        {
            togList.Clear();
            this.list = list;
            bool first = true;
            // Walks the longer of the map list and the pool: maps reuse pooled rows or clone the
            // template under the grid, and pooled rows past the map count are hidden.
            for (int i = 0; i < list.Count || i < mapListObj.Count; i++)
            {
                if (i < list.Count)
                {
                    TeampMap ts = list[i];
                    GameObject go = null;
                    if (i < mapListObj.Count)
                    {
                        go = mapListObj[i];
                    }
                    else
                    {
                        go = NGUITools.AddChild(grid.gameObject, mapListMode);
                        mapListObj.Add(go);
                    }
                    go.SetActive(true);
                    go.name = ts.mapName;
                    ts.obj = go;
                    UIToggle tog = go.GetComponent<UIToggle>();
                    if (ts.superMap != null)
                    {
                        // A child row is visible only when its parent is marked open and is the
                        // header named in indexName.
                        go.SetActive(ts.superMap.isOpen&&indexName==ts.superMap.mapName);
                    }
                    else
                    {
                        togList.Add(tog);
                    }
                    if (!isInit)
                    {
                        // On a rebuild that is not the first, the first visible child row gets
                        // checked.
                        if (ts.superMap != null && go.activeSelf && first)
                        {
                            tog.value = true;
                            first = false;
                        }
                    }
                    else
                    {
                        if (ts.mapId == 0)
                        {
                            // Group 0 takes header toggles out of the radio group, so checking one
                            // does not uncheck the selected map, and hiding the active sprite
                            // keeps headers from looking selected.
                            tog.group = 0;
                            NGUITools.SetActive(tog.activeSprite, false);
                        }
                        UISprite bg = go.GetComponent<UISprite>();
                        UISprite sp = NGUITools.FindInChild<UISprite>(go, "sp");
                        if (ts.superMap != null)
                        {
                            bg.spriteName = "diban06";
                            sp.spriteName = "diban07";
                        }
                        else
                        {
                            bg.spriteName = "diban05";
                            sp.spriteName = "diban04";
                        }
                        UILabel labName = NGUITools.FindInChild<UILabel>(go, "name");
                        labName.text = ts.mapName;
                        tog.onStateChange = (s) =>
                        {
                            if (s)
                            {
                                // Checking a header opens it and scrolls to it; its children then
                                // appear through ShowItem.
                                if (ts.mapId == 0)
                                {
                                    ts.isOpen = true;
                                    indexName = tog.name;
                                    AutoMoveAppointedPosionY(indexName);
                                }
                                else
                                {
                                        labName.color = ColorConst.WHITE_COLOR;
                                        if (ts.mapId == MapParser.Instance.MapId)
                                        {
                                            selectMapID = 0;
                                        }
                                        else
                                        {
                                            selectMapID = ts.mapId;
                                        }
                                        // A previously chosen map whose row is now hidden is
                                        // unchecked; optionCanBeNone is briefly allowed so a
                                        // grouped toggle can be turned off with no other option
                                        // checked.
                                        if (curMap != null && !curMap.obj.activeInHierarchy)
                                        {
                                            UIToggle oldTog = curMap.obj.GetComponent<UIToggle>();
                                            oldTog.optionCanBeNone = true;
                                            oldTog.value = false;
                                            oldTog.optionCanBeNone = false;
                                        }
                                        curMap = ts;
                                        // Raises the low bound to the map's level only when the
                                        // team's stored minimum is below it, not the value being
                                        // edited; for a level-40 map with stored min 30, LowValu
                                        // becomes 40.
                                        if (Singleton<TeamMode>.Instance.MyTeamInfo.minLvl < ts.lvl)
                                        {
                                            LowValu = (ushort)ts.lvl;
                                        }
                                }
                            }
                            else
                            {
                                labName.color = ColorConst.Color1_color;
                                // Collapses a header only when it was open, so this close does not
                                // fire again for a header that is already shut. A header left
                                // checked while another one shows its maps opens again instead.
                                if (ts.mapId == 0 && ts.isOpen)
                                {
                                    ts.isOpen = false;
                                    if (indexName == tog.name)
                                    {
                                        indexName = string.Empty;
                                        ShowItem(indexName);
                                    }
                                    else
                                    {
                                        ts.isOpen = true;
                                        indexName = tog.name;
                                        AutoMoveAppointedPosionY(indexName);
                                    }
                                }
                            }
                        };
                        if (ts.superMap != null)
                        {
                            go.SetActive(ts.superMap.isOpen && indexName == ts.superMap.mapName);
                            // Child rows are drawn at 0.9 scale to set them apart from their
                            // headers.
                            go.transform.localScale = new Vector3(0.9f,0.9f,0.9f);
                        }
                    }

                }
                else
                {
                    mapListObj[i].SetActive(false);
                }

            }
            grid.Reposition();
            if (!isResert)
            {
                AutoMoveAppointedPosionY(indexName);
            }
        }
    }
}
