/*
 * Drives the resource recovery panel. A left column of toggles picks the category, and the right
 * scroll list shows one RecoveryRightItem row per recoverable reward in that category, with bottom
 * buttons that recover everything at once. Data comes from ResourceRecoveryMode: on opening, the
 * view requests the current category and the all-in-one costs. It then redraws the rows when
 * DataUpdated reports UPDATE_INFO and the bottom costs when it reports UPDATE_INFO_ONEKEY.
 * currentType is shared state: toggles set it, requests send it, and UpdateRight reads it to
 * choose between the play and cultivate lists.
 */
using System;
using System.Collections.Generic;
using com.game;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.Public.Confirm;
using com.game.utils;
using Com.Game.Module.Waiting;
using UnityEngine;

namespace Com.Game.Module.ResourceRecovery
{
    public class ResourceRecoveryView : BaseView<ResourceRecoveryView>
    {
        private List<UIToggle> leftToggle = new List<UIToggle>();
        private GameObject function;
        private UIScrollView rightScrollerView;
        private GameObject rightGridGameObject;
        private UIGrid rightGrid;
        /// <summary>
        /// Category index taken from the selected toggle's name; 1 selects the play list and any
        /// other value selects the cultivate list.
        /// </summary>
        private uint currentType = 1;

        private UILabel normal_price_Label;
        private UILabel super_price_Label;
        private UILabel gold_price_Label;

        private GameObject normal_price;
        private GameObject super_price;
        private GameObject gold_price;

        private GameObject noHave;


        override public int panelID
        {
            get
            {
                return 306;
            }
        }

        override public ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }

        override public bool isDestroy
        {
            get
            {
                return false;
            }
        }

      

        /// <summary>
        /// Hides the empty-state marker first, then binds the toggles and draws the list from
        /// whatever data the mode already holds.
        /// </summary>
        override protected void Init()
        {
            normal_price =  FindChild("bottom_normal_price");
            super_price = FindChild("bottom_super_price");
            gold_price = FindChild("bottom_gold_price");
            function = FindChild("leftScrollerView");
            rightScrollerView = this.FindInChild<UIScrollView>("rightScrollerView");
            rightGrid = this.FindInChild<UIGrid>("rightScrollerView/Grid");
            rightGridGameObject = FindChild("rightScrollerView/Grid/1");

            normal_price_Label = this.FindInChild<UILabel>("bottom_normal_price/normal_price_Label");
            super_price_Label = this.FindInChild<UILabel>("bottom_super_price/normal_price_Label");
            gold_price_Label = this.FindInChild<UILabel>("bottom_gold_price/normal_price_Label");

            bottom_btn_get_normal = this.FindInChild<Button>("bottom_btn_get_normal");
            bottom_btn_get_super = this.FindInChild<Button>("bottom_btn_get_super");
            bottom_btn_get_gold = this.FindInChild<Button>("bottom_btn_get_gold");

            noHave = FindChild("noHave");
            noHave.SetActive(false);
            UpdateLeftItem();
            UpdateRight();

        }



        /// <summary>
        /// Requests fresh data for the current category and for the all-in-one costs, then redraws
        /// at once from what the mode holds; later changes arrive through DataUpdated.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            if (WaitingView.Instance.IsOpened)
                WaitingView.Instance.CloseView();
            ResourceRecoveryMode.Instance.ShowRedTips = false;

            ResourceRecoveryMode.Instance.ApplyResourceRecoveryInfo((byte)currentType);
            ResourceRecoveryMode.Instance.GetResouceRecoveryRewardAllInfo();

            UpdateLeftItem();
            UpdateRight();
            UpdatePrinceAll();
            ResourceRecoveryMode.Instance.NeedShowResourceRecovery = false;
        }

        private Button bottom_btn_get_normal;
        private Button bottom_btn_get_super;
        private Button bottom_btn_get_gold;
        /// <summary>
        /// With no cost entries, the bottom prices are hidden and all three buttons are disabled.
        /// Otherwise the costs are read by key: 11 for normal, 1 for super and 2 for gold, the same
        /// codes the per-row buttons send. Each button's handler is replaced with one that confirms
        /// the price and then requests all rewards with that code.
        /// </summary>
        public void UpdatePrinceAll()
        {
            if (ResourceRecoveryMode.Instance.costInfo.Count > 0)
            {
                bottom_btn_get_normal.isEnabled = true;
                normal_price.SetActive(true);
                super_price.SetActive(true);
                gold_price.SetActive(true);
                bottom_btn_get_super.isEnabled = true;
                bottom_btn_get_gold.isEnabled = true;
                uint normalCount = ResourceRecoveryMode.Instance.costInfo.Find(o=>o.key == 11).val;
                uint superCount = ResourceRecoveryMode.Instance.costInfo.Find(o=>o.key == 1).val;
                uint goldCount = ResourceRecoveryMode.Instance.costInfo.Find(o=>o.key == 2).val;
                super_price_Label.text = superCount.ToString();
                normal_price_Label.text = normalCount.ToString();
                gold_price_Label.text = goldCount.ToString();
                 bottom_btn_get_normal.onClick = delegate (GameObject obj)
                    {
                        ResourceRecoveryMode.Instance.ShowAutoBuyViewAndClose
                            (true, "ResourceRecovery_normal_All", normalCount, true,
                                 () => {ResourceRecoveryMode.Instance.GetResouceRecoveryRewardAll(11);});
                    };
                bottom_btn_get_super.onClick = delegate (GameObject obj)
                    {
                        ResourceRecoveryMode.Instance.ShowAutoBuyViewAndClose
                            (true, "ResourceRecovery_super_All", superCount,false,
                                 () => {ResourceRecoveryMode.Instance.GetResouceRecoveryRewardAll(1);});
                    };
                bottom_btn_get_gold.onClick = delegate (GameObject obj)
                    {
                        ResourceRecoveryMode.Instance.ShowAutoBuyViewAndCloseByGold
                            (true, "ResourceRecovery_gold_All", goldCount,
                                 () => {ResourceRecoveryMode.Instance.GetResouceRecoveryRewardAll(2);});
                    };
            }
            else
            {

                normal_price.SetActive(false);
                super_price.SetActive(false);
                gold_price.SetActive(false);
                bottom_btn_get_normal.isEnabled = false;
                bottom_btn_get_super.isEnabled = false;
                bottom_btn_get_gold.isEnabled = false;
            }


        }
 
        public void UpdateLeftItem()
        {
            // Rebuilt from the column's direct children on every call. Each child is expected to
            // carry a UIToggle and to be named with its category number.
            leftToggle.Clear();
            foreach (Transform item in function.transform)
            {
                leftToggle.Add(item.GetComponent<UIToggle>());
            }
            foreach (var toggle in leftToggle)
            {
                // uint.Parse throws if a toggle's name is not a plain unsigned number.
                uint index = uint.Parse(toggle.name); //name => Index
                UILabel lab = NGUITools.FindInChild<UILabel>(toggle.gameObject,"label");
                toggle.onStateChange = delegate(bool s)
                {

                    // The label is reset to the unselected colour on every change. It turns white
                    // only when the toggle becomes selected, which also switches the category.
                    lab.color = ColorConst.Color1_color;

                    if (s)
                    {
                        lab.color = ColorConst.WHITE_COLOR;
                        ChangeType(index);
                    }
                    
                };
            }
            // Selects the first toggle and forces category 1, so each rebuild starts on the first
            // category; the column must have at least one child.
            leftToggle[0].value = true;
            ChangeType(1);

        }

        /// <summary>
        /// Only stores the category and requests its data. The rows are redrawn by UpdateRight,
        /// called by the caller or from DataUpdated.
        /// </summary>
        private void ChangeType(UInt32 index)
        {
            currentType = index;
            ResourceRecoveryMode.Instance.ApplyResourceRecoveryInfo((byte) currentType);
           
        }
        public void UpdateRight()
        {
			List<PCustomDataType.PRewardFind> sysfindbackData = new List<PCustomDataType.PRewardFind>();
        
            if (currentType == 1)
                sysfindbackData = ResourceRecoveryMode.Instance.RewardFindListPlay;
            else
                sysfindbackData = ResourceRecoveryMode.Instance.RewardFindListCultivate;
            
            // An empty category shows the noHave marker and hides the scroll view, leaving the
            // existing rows untouched.
            if (sysfindbackData.Count == 0)
            {
                noHave.SetActive(true);
                rightScrollerView.gameObject.SetActive(false);
                return;
            }
            else
            {
                noHave.SetActive(false);
                rightScrollerView.gameObject.SetActive(true);
            }

            List<SysGuideLimitVo> limitVo = BaseDataMgr.instance.GetDataListByType<SysGuideLimitVo>();
            // Sorted before binding so that unrecovered rewards come first and, among equals,
            // lower unlock levels come first.
            sysfindbackData.Sort((x, y) =>
               {
                   return Comparison(x, y, limitVo);
               });

            int dataCount = sysfindbackData.Count;
            // Same reuse scheme as a row's reward icons: existing children are refilled, missing
            // ones are cloned from the first row, and surplus ones are hidden. For example, 4 rows
            // present and 6 rewards clones two rows, while 6 present and 4 rewards hides two.
            for (int i = 0; i < rightGrid.transform.childCount || i < dataCount; i++)
            {
                GameObject rightItem = null;
                if (i < rightGrid.transform.childCount)//数据足够
                {
                    rightItem = rightGrid.transform.GetChild(i).gameObject;
                    rightItem.SetActive(true);
                }
                else//数据不足，新加item
                {
                    rightItem = UnityEngine.Object.Instantiate(rightGridGameObject);
                    rightItem.transform.parent = rightGrid.transform;
                    rightItem.transform.localPosition = Vector3.zero;
                    rightItem.transform.localScale = Vector3.one;

                }
                if (i < dataCount)//item数据赋值
                {
                    // A fresh wrapper is built on each pass. It only holds child lookups, and
                    // SetData replaces the button handlers, so rebuilding does not stack them.
                    RecoveryRightItem recoveryrightItem = new RecoveryRightItem(rightItem);
                    recoveryrightItem.SetData(sysfindbackData[i]);
                }
                else
                {
                    rightItem.SetActive(false);
                }
            }

            rightGrid.Reposition();
            // Resets the scroll position after repositioning so the list starts from its
            // beginning.
            rightScrollerView.ResetPosition();
        }

        /// <summary>
        /// isFind orders false before true, so unrecovered rewards sort first. When that ties, the
        /// guide_id of each reward's SysFindBackVo is looked up in limitVo and the unlock levels
        /// are compared; levels 20 and 35 put the first reward ahead. If either reward has no
        /// matching entry, the pair counts as equal.
        /// </summary>
        int Comparison(PCustomDataType.PRewardFind x, PCustomDataType.PRewardFind y, List<SysGuideLimitVo> limitVo)
        {
            int result = x.isFind.CompareTo(y.isFind);
            if (result == 0)
            {
                SysFindBackVo FindBackItem1 = BaseDataMgr.instance.GetDataById<SysFindBackVo>((uint)x.id);
                SysFindBackVo FindBackItem2 = BaseDataMgr.instance.GetDataById<SysFindBackVo>((uint)y.id);

                if (limitVo.Find(p => p.ID == FindBackItem1.guide_id) != null &&
                    limitVo.Find(p => p.ID == FindBackItem2.guide_id) != null)
                {
                    result = limitVo.Find(p => p.ID == FindBackItem1.guide_id).lvl.CompareTo(
                        limitVo.Find(p => p.ID == FindBackItem2.guide_id).lvl);
                }
                else
                {
                    return result;
                }
            }

            return result;
        }

        override public void RegisterUpdateHandler()
        {
            ResourceRecoveryMode.Instance.dataUpdated += DataUpdated;
        }
        override public void CancelUpdateHandler()
        {
            ResourceRecoveryMode.Instance.dataUpdated -= DataUpdated;
        }
        /// <summary>
        /// Rows and bottom costs refresh separately by update code, so a cost update does not
        /// redraw the list.
        /// </summary>
        override public void DataUpdated(System.Object sender, int code)
        {
            if (code == ResourceRecoveryMode.Instance.UPDATE_INFO)
            {
                UpdateRight();
            }
            if (code == ResourceRecoveryMode.Instance.UPDATE_INFO_ONEKEY)
            {
                UpdatePrinceAll();
            }
        }
    }
}
