/*
 * A window that lists titles grouped by tab and lets the player select one and wear or remove it.
 * Init caches the title table, the hidden template row and the tab toggles. Choosing a tab sets
 * subViewType from the toggle's name, and UpdateList rebuilds the rows from titles of that type;
 * it reuses grid children named by index and attaches a TitleItem to each. Selecting a row stores
 * curTitleVo, which UpdateCurTitle and OnOk use to drive the single button. Opening the view
 * requests spending and title data, and role or MeVo update events rebuild the current tab through
 * UpdateList.
 */
using com.game.data;
using com.game.manager;
using Com.Game.Module.Role;
using PCustomDataType;
using System;
using System.Collections.Generic;
using UnityEngine;
using com.game.utils;
using Com.Game.Module.Manager;
using com.game.module.test;
using com.game.manager;
using com.game.vo;
using com.game.consts;

namespace com.game.Module.Title
{
    class TitleView : BaseView<TitleView>
    {
        /// <summary>
        /// Every SysTitleVo from BaseDataMgr, keyed by id; UpdateList filters it on each rebuild.
        /// </summary>
        private Dictionary<uint, object> titles;
        /// <summary>
        /// The template row is also the grid child named "0", so the first row reuses it instead of
        /// a clone.
        /// </summary>
        private GameObject itemModel;
        private UIScrollView scrollView;
        private UIGrid grid;
        private UIGrid tabGrid;
        /// <summary>
        /// Rows currently shown, in sorted order; each row GameObject is named with its index in
        /// this list.
        /// </summary>
        private List<SysTitleVo> curTitleList;

        /// <summary>
        /// The active tab; it starts as the first toggle found and is passed to UpdateList on every
        /// data event.
        /// </summary>
        private UIToggle curToggle;
        private Button btnOk;

        private UIToggle[] tgs;

        /// <summary>
        /// The initial tab type, replaced once OnStateChange runs.
        /// </summary>
        private SubViewType subViewType= SubViewType.rank;

        private SysTitleVo curTitleVo;

        private float nextUpdateTime = 0.0f;

        #region implemented abstract members of BaseView
        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick =
                 (GameObject obj) => {
                     this.CloseView();
                 };

            curTitleList = new List<SysTitleVo>();

            titles = BaseDataMgr.instance.GetDicByType<SysTitleVo>();

            itemModel = FindChild("right/leftGrid/0");
            itemModel.SetActive(false);
            scrollView = FindInChild<UIScrollView>("right");
            grid = FindInChild<UIGrid>("right/leftGrid");

            tabGrid = FindInChild<UIGrid>("menu");
          
            // Inactive toggles are included, so tabs that an empty list has hidden stay in tgs.
            tgs = FindChild("menu").transform.GetComponentsInChildren<UIToggle>(true);
            foreach (UIToggle tg in tgs)
            {
                tg.onStateChange = OnStateChange;
            }
            // curToggle defaults to the first toggle in hierarchy order.
            if (curToggle == null)
            {
                curToggle = tgs[0];
            }

            btnOk = FindInChild<Button>("btn_ok");
            btnOk.onClick = OnOk;
            
        }

        private void OnStateChange(bool state)
        {
            // Only the toggle being switched on acts; the one being switched off calls in with
            // false and is ignored.
            if (state)
            {
                curToggle = UIToggle.current;

                // A name not in this chain leaves subViewType as it was.
                if ( curToggle.name.Equals("ckb_diy"))
                {                 
                    subViewType = SubViewType.diy;                   
                }
                else if ( curToggle.name.Equals("ckb_ph"))
                {
                    subViewType = SubViewType.rank;
                }
                else if ( curToggle.name.Equals("ckb_xs"))
                {
                    subViewType = SubViewType.timeLimit;
                }
                else if ( curToggle.name.Equals("ckb_marry"))
                {
                    subViewType = SubViewType.marry;
                }
                else if ( curToggle.name.Equals("ckb_xf"))
                {
                    subViewType = SubViewType.consume;
                }

                // Rebuilds with auto-select, then resets the scroll and layout so the new list
                // starts at the top.
                UpdateList(curToggle, true);
                scrollView.ResetPosition();
                grid.Reposition();
            }
        }

        private void OnTitleStateChange(bool state)
        {          
            if (state)
            {
                // Row names are their indexes into curTitleList, set in UpdateList, so parsing the
                // name finds the title.
                curTitleVo = curTitleList[int.Parse(UIToggle.current.name)];
                UpdateCurTitle();
            }
        }

        private void UpdateCurTitle()
        {
            // With nothing selected, the button is disabled and shows the TitleView_200 word.
            if (curTitleVo == null)
            {
                btnOk.isEnabled = false;
                btnOk.label.text = LanguageManager.GetWord("TitleView_200");
                return;
            }

            // The button works only for owned titles, those in RoleMode.titleList; its label
            // depends on whether MeVo.titleList already holds the id.
            btnOk.isEnabled = Singleton<RoleMode>.Instance.titleList.Contains((uint)curTitleVo.id);

            if (MeVo.instance.titleList.Contains((uint)curTitleVo.id))
            {
                btnOk.label.text = LanguageManager.GetWord("TitleView_100");
            }
            else
            {
                btnOk.label.text = LanguageManager.GetWord("TitleView_200");
            }
        }

        private void UpdateList(UIToggle curToggle, bool isAutoSelect=false)
        {
            curTitleList.Clear();

            // Any other toggle name leaves the list cleared and the grid unchanged.
            if (curToggle.name.Equals("ckb_xf")|| curToggle.name.Equals("ckb_diy") || curToggle.name.Equals("ckb_ph") || curToggle.name.Equals("ckb_xs") ||curToggle.name.Equals("ckb_marry"))
            {
                foreach (SysTitleVo value in titles.Values)
                {
                    // A title matches when its type equals the numeric value of subViewType and
                    // GameConfig does not mark it closed for display.
                    if ( value.type ==(int)subViewType && !GameConfig.IsDisplayClose((uint)value.id, DisplayCloseType.Title))
                    {
                        curTitleList.Add(value);                       
                    }
                }

                if (curTitleList.Count > 0)
                {
                    // Owned titles come first, and each group is in ascending id order: owned {5}
                    // with unowned {3, 7} sorts as 5, 3, 7.
                    curTitleList.Sort((SysTitleVo l, SysTitleVo r) => {

                        bool isHasL = Singleton<RoleMode>.Instance.titleList.Contains((uint)l.id);
                        bool isHasR= Singleton<RoleMode>.Instance.titleList.Contains((uint)r.id);
                        if (isHasL && isHasR)
                        {
                            return l.id.CompareTo(r.id);
                        }
                       else if (isHasL)
                        {
                            return -1;
                        }
                        else if (isHasR)
                        {
                            return 1;
                        }

                        return l.id.CompareTo(r.id);                      
                        
                    });

                    // Runs to the larger of the list size and the child count; indices below Count
                    // fill rows, and the rest hide children left over from a longer earlier list.
                    for (int i = 0; i < curTitleList.Count || i < grid.transform.childCount; i++)
                    {
                        if (i < curTitleList.Count)
                        {
                            SysTitleVo curTitleVo = curTitleList[i];
                            
                            // Rows are looked up by name, so a child named with the index is
                            // reused and only missing rows are cloned from itemModel.
                            Transform cm = grid.transform.Find(i.ToString());
                            GameObject go;
                            if (cm == null)
                            {
                                go = NGUITools.AddChild(grid.gameObject, itemModel);
                            }
                            else
                            {
                                go = cm.gameObject;
                            }
                            go.name = i.ToString();

                            // TitleItem is added on first use; SetData then finds the widgets on
                            // the new component's own object.
                            if (go.GetComponent<TitleItem>() == null)
                            {
                                go.AddComponent<TitleItem>();
                                go.GetComponent<TitleItem>().SetData(curTitleVo, subViewType);
                            }
                            else
                            {
                                go.GetComponent<TitleItem>().SetData(curTitleVo, subViewType);
                            }
                            go.SetActive(true);

                            UIToggle tg = go.GetComponent<UIToggle>();
                            tg.onStateChange = OnTitleStateChange;

                            // Only the first row drives selection: it is switched on during an
                            // auto-select rebuild, and the button is set from it when it is owned.
                            if (i == 0)
                            {
                                if (isAutoSelect)
                                {
                                    tg.value = isAutoSelect;
                                }
                              


                                if (Singleton<RoleMode>.Instance.titleList.Contains((uint)curTitleList[0].id))
                                {
                                    if (isAutoSelect)
                                    {
                                      // Without auto-select, the earlier selection is kept and
                                      // only the button's state and text refresh.
                                      this.curTitleVo = curTitleList[0];
                                    }
                                    
                                    UpdateCurTitle();
                                }
                                else
                                {
                                    // An unowned first row is switched off and the button is
                                    // disabled.
                                    tg.value = false;
                                    btnOk.isEnabled = false;
                                    btnOk.label.text = LanguageManager.GetWord("TitleView_200");

                                 
                                }
                            }
                            else
                            {
                                // Other rows are told not to start selected.
                                tg.startsActive = false;
                            }
                        }
                        else
                        {
                            // Surplus children, named by index in an earlier build, are hidden
                            // rather than destroyed so later rebuilds can reuse them.
                            grid.transform.Find(i.ToString()).gameObject.SetActive(false);
                        }
                    }
                    grid.Reposition();
                }
                else
                {
                    // An empty tab is hidden and the tab row is laid out again; then the first
                    // other active toggle is switched on, which selects that tab instead.
                    curToggle.SetActive(false);
                    tabGrid.Reposition();
                    foreach (var toggle in tgs)
                    {
                        if(toggle != curToggle)
                        {
                            if(toggle.gameObject.activeSelf)
                            {
                                toggle.value = true;
                                break;
                            }
                        }
                    }
                }
            }
         
           
        }

        private void OnOk(GameObject obj)
        {
            // Whether the title is worn comes from MeVo.titleList: a worn title is taken off, and
            // any other title is put on through RoleMode.
            if (MeVo.instance.titleList.Contains((uint)curTitleVo.id))
            {
                Singleton<RoleMode>.Instance.PutOffTitle((uint)curTitleVo.id);
            }
            else
            {
                Singleton<RoleMode>.Instance.PutOnTitle((uint)curTitleVo.id);
            }
        }

        #endregion
        #region implemented abstract members of BaseView


        public override int panelID
        {
            get
            {
                return 66;
            }
        }

        public override bool IsShowMoney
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

        public override bool IsFullUI
        {
            get
            {
                return false;
            }
        }

        public override void RegisterUpdateHandler()
        {
            // Added here and removed in CancelUpdateHandler, so the two lists of handlers must
            // stay paired.
            Singleton<RoleMode>.Instance.dataUpdated += dataUpdated;
            MeVo.instance.DataUpdated += MeDataUpdate;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<RoleMode>.Instance.dataUpdated -= dataUpdated;
            MeVo.instance.DataUpdated -= MeDataUpdate;
        }

        private void MeDataUpdate(object sender, int code)
        {
            // Only the DataHpMpUpdate code rebuilds the list, and it does so without auto-select.
            if (code == MeVo.DataHpMpUpdate)
            {
                UpdateList(curToggle);
            }
        }

        private void dataUpdated(object sender, int code)
        {
            // Each of these codes rebuilds the current tab without auto-select, so the selected
            // title is kept.
            if (code == Singleton<RoleMode>.Instance.UPDATE_TITLE_LIST)
            {
                UpdateList(curToggle);
            }
            else if (code == Singleton<RoleMode>.Instance.UPDATE_TITLE)
            {
                UpdateList(curToggle);
            }else if(code == 17)
            {
                UpdateList(curToggle);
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

        protected override void HandleBeforeCloseView()
        {
            base.HandleBeforeCloseView();
        }
        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            // The view is placed at local x = 10 each time it opens.
            Vector3 pos = gameObject.transform.localPosition;
            pos.x = 10;
            gameObject.transform.localPosition = pos;
            // Asks RoleMode for spending and title data; the list refreshes when RoleMode later
            // raises one of the codes handled in dataUpdated.
            Singleton<RoleMode>.Instance.RequestConsumeDiam();
            Singleton<RoleMode>.Instance.RequestTitleList();
        }
    }
}
