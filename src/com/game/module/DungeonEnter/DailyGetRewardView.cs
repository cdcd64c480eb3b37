/*
 * Shows a pop-up grid of up to eight reward items, each with its name, icon and count. Callers
 * pass the reward list to OpenTheView, which stores it and then opens the view. Init has already
 * bound the eight slots, and HandleAfterOpenView fills or hides them from that list. Tapping the
 * mask closes the view. Before it closes, the stored result lists of two other reward modes are
 * cleared.
 */
using UnityEngine;
using System.Collections.Generic;
using com.game.module.test;
using com.game.data;
using com.game.manager;
using PCustomDataType;

namespace com.game.module.DungeonEnter
{
    public class DailyGetRewardView : BaseView<DailyGetRewardView>
    {
        private static float AutoCloseTime = 4f;
        /// <summary>
        /// Parent of the slot objects named "1" to "8"; it is re-laid out after slots are shown or
        /// hidden.
        /// </summary>
        private UIGrid Grid;

        private List<ItemContainer> ItemList = new List<ItemContainer> { };

        public override string url
        {
            get { return "UI/DailyDungeon/DailyGetRewardView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.TopLayer; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        private List<PGoodsSimple> RewardList = new List<PGoodsSimple> { };

        protected override void Init()
        {
            Grid = this.FindInChild<UIGrid>("grid");
            this.FindInChild<UIWidgetContainer>("mask").onClick = delegate(GameObject go)
            {
                CloseView();
            };
            ItemList.Clear();

            // Slot objects are found by their child names "1" through "8", so the prefab must
            // contain exactly those names. This caps the display at eight rewards.
            for (int i = 1; i <= 8; i++)
            {
                ItemContainer item = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(Grid.gameObject, i.ToString()));
                item.initContainer();
                item.SetActive(false);
                ItemList.Add(item);
            }
        }

        public void OpenTheView(List<PGoodsSimple> list)
        {
            // The list is kept by reference and only read later, in HandleAfterOpenView.
            RewardList =  list;
            OpenView();
        }

        protected override void HandleAfterOpenView()
        {
            // With an empty list the slots are not touched, so they keep whatever visibility they
            // had before.
            if (RewardList.Count > 0)
            {
                for (int i = 0;i < ItemList.Count;i++)
                {
                    ItemContainer item = ItemList[i];
                    // Slot i shows reward i. Example: three rewards fill slots 0 to 2, and slots 3
                    // to 7 are hidden. Any rewards past the eighth are not shown.
                    if (RewardList.Count > i)
                    {
                        UILabel label = NGUITools.FindInChild<UILabel>(item.gameObject, "name");
                        SysItemVo itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(RewardList[i].id);
                        label.text = itemVo.name;
                        label.color = com.game.consts.GoodsConst.ConvertColor(itemVo.color, false);
                        NGUITools.SetActive(label, true);
                        item.setGoods(RewardList[i].id);
                        item.updateGoodsSprite();
                        item.setItemCount(RewardList[i].count);
                        item.SetActive(true);
                    }
                    else
                        item.SetActive(false);
                }
            }
            Grid.Reposition();
        }

        protected override void HandleBeforeCloseView()
        {
            // Clears result lists held by other modes when the view closes, so they are empty
            // before their next use.
            Singleton<Com.Game.Module.FiveRefine.FiveRefineMode>.Instance.resultList.Clear();
            Singleton<Com.Game.Module.Copy.AwardMode>.Instance.resultList.Clear();
        }
    }
}
