/*
 * Shows what a gift bag contains as a scrolling list of item slots. OpenView(id) first reads the
 * bag's goods ids from its item record into list_IdAndCounts and then opens the view. Once the
 * view is open, updateItems fills the grid by reusing, cloning or hiding slots, and setInfo draws
 * each slot's icon and coloured name. Init must run before any refresh, because it finds the grid,
 * the scroll view and the template slot.
 */
using System.Collections.Generic;
using UnityEngine;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.utils;
using com.game.vo;

namespace Assets.Scripts.com.game.module.Preview
{
    /// <summary>
    /// 礼包预览界面
    /// </summary>
    public class GiftBagPreviewView : BaseView<GiftBagPreviewView>
    {
        private UIGrid grid;
        private UIScrollView scrollView;
        /// <summary>
        /// Template slot "items/0". New slots are cloned from it and named by their index.
        /// </summary>
        private GameObject item;
        /// <summary>
        /// Goods ids of the bag being shown. OpenView sets this list and updateItems reads it.
        /// </summary>
        private List<uint> list_IdAndCounts;

        /// <summary>
        /// view资源地址
        /// </summary>
        /// <returns></returns>
        public override string url
        {
            get
            {
                return "UI/Preview/GiftBagPreviewView.assetbundle";
            }
        }

        /// <summary>
        /// view所属图层
        /// </summary>
        /// <returns></returns>
        public override ViewLayer layerType
        {
            get { return ViewLayer.TopLayer; }
        }

        /// <summary>
        /// 是否销毁
        /// </summary>
        /// <returns></returns>
        public override bool isDestroy
        {
            get { return true; }
        }

        /// <summary>
        /// 是否显示金币，钻石，体力
        /// </summary>
        public override bool IsShowMoney
        {
            get { return true; }
        }

        protected override void Init()
        {
            grid = this.FindInChild<UIGrid>("items");
            scrollView = this.FindInChild<UIScrollView>("items");
            item = FindChild("items/0");
            var icon = NGUITools.FindChild(item, "icon");
            // The container is set up on the template before any slots are cloned, so every clone
            // already carries it.
            NGUITools.AddMissingComponent<ItemContainer>(icon).initContainer();

            var close = this.FindInChild<Button>("btnClose");
            close.onClick = (o) =>
            {
                CloseView();
            };
        }

        protected override void HandleAfterOpenView()
        {
            updateItems();
        }

        /// <summary>
        /// 通过礼包id打开预览界面
        /// </summary>
        /// <param name="id"></param>
        public void OpenView(uint id)
        {
            // The ids are read before base.OpenView, so updateItems has them when the view opens.
            list_IdAndCounts = getGoodsAndEquipList(id);
            if (list_IdAndCounts == null)
            {
                return;
            }

            base.OpenView();
        }

        /// <summary>
        /// 更新物品列表
        /// </summary>
        private void updateItems()
        {
            int length = list_IdAndCounts.Count;
            int childCount = grid.transform.childCount;
            // Loops over the larger of the id count and the slot count, so every id gets a slot
            // and every spare slot is reached. Example: 2 ids and 4 slots give 4 passes, and slots
            // 2 and 3 are hidden.
            int count = length > childCount ? length : childCount;
            GameObject temp = item;
            GameObject parent = grid.gameObject;
            for (int i = 0; i < count; i++)
            {
                // Index is past the existing children, so a slot is needed. At index 0 the
                // template itself is used instead of a clone. Naming slots by index is how later
                // refreshes find them with FindChild.
                if (i + 1 > childCount)
                {
                    if (i != 0)
                    {
                        temp = NGUITools.AddChild(parent, item);
                    }
                    temp.name = i.ToString();
                    setInfo(temp, list_IdAndCounts[i]);
                }
                else if (i + 1 > length)
                {
                    // A slot with no id left for it is hidden rather than destroyed, so a later,
                    // longer list can reuse it.
                    NGUITools.FindChild(parent, i.ToString()).SetActive(false);
                }
                else
                {
                    setInfo(NGUITools.FindChild(parent, i.ToString()), list_IdAndCounts[i]);
                }
            }
            grid.Reposition();
            scrollView.ResetPosition();
        }

        private void setInfo(GameObject go, uint goodsId)
        {
            go.SetActive(true);
            var icon = NGUITools.FindInChild<ItemContainer>(go, "icon");
            icon.setGoods(goodsId);
            // The count is always 1, because the list holds ids only.
            icon.setItemCount(1);
            icon.updateGoodsSprite(true);

            string name;
            string color;
            GoodsConst.GetNameColor(goodsId, out name, out color);
            var nametext = NGUITools.FindInChild<UILabel>(go, "name");
            nametext.text = ColorUtils.GetColorText(color, name);
        }

        /// <summary>
        /// 获取礼包所含物品Id列表
        /// </summary>
        /// <returns></returns>
        private List<uint> getGoodsAndEquipList(uint id)
        {
            List<uint> res = new List<uint>();
            SysItemVo vo = BaseDataMgr.instance.GetDataById<SysItemVo>(id);
            int[] arr;
            // Subtype 5 bags keep one id group per job in show. With three or more groups, the
            // group at index job - 1 is used; for example job 2 picks group 1. With fewer groups,
            // group 0 is used.
            if (vo.subtype == 5)
            {
                var arr2 = StringUtils.GetValueListFromString2(vo.show);
                arr = StringUtils.GetArrayStringToInt(arr2[arr2.Length >= 3 ? MeVo.instance.job - 1 : 0]);
            }
            else
            {
                arr = StringUtils.GetArrayStringToInt(vo.show);
            }

            for (int i = 0; i < arr.Length; i++)
            {
                // Ids are copied in order, so slot order follows the order in show.
                res.Add((uint)arr[i]);
            }

            return res;
        }

        #region 比较函数
        /// <summary>   
        /// 比较函数   
        /// </summary>   
        private int CompareListSortFunc(uint left, uint right)
        {
            return 0;
        }
        #endregion

        /// <summary>
        /// 礼包中可预览覆装的装备容器信息
        /// </summary>
        public class GiftBagPreviewVo
        {
            /// <summary>
            /// 装备id
            /// </summary>
            public uint id;

            /// <summary>
            /// 装备数量
            /// </summary>
            public uint count; //装备数量

            /// <summary>
            /// 物品品阶
            /// </summary>
            public uint grade;
        }
    }
}
