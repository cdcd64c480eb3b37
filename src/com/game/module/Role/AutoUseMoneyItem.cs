/*
 * Confirmation popup for a list of money goods. It shows each good in a slot and totals its gold
 * and diamond value. On OK it uses every entry in full and then closes. OpenView stores the
 * caller's list before opening, HandleAfterOpenView builds the slots on each open, and
 * HandleBeforeCloseView empties that same list. Because isDestroy is true, Destroy drops every
 * held reference.
 */
using System.Collections.Generic;
using UnityEngine;
using com.game.module.test;
using com.game.data;
using com.game.manager;
using PCustomDataType;

namespace Com.Game.Module.Role
{
    class AutoUseMoneyItem : BaseView<AutoUseMoneyItem>
    {
        public override string url
        {
            get
            {
                return "UI/Bag/AutoUseMoneyItemView.assetbundle";
            }
        }
        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }
        public override bool isDestroy
        {
            get { return true; }
        }

        UILabel txtTitle;
        UILabel txtGold;
        UILabel txtDiam;
        Button btnClose;
        Button btnOk;

        UIGrid grid;
        UIScrollView scrollView;

        GameObject goldGo;
        GameObject diamGo;

        List<ItemContainer> icList;
        List<PGoods> items;

        public override void Destroy()
        {
            base.Destroy();
            goldGo = null;
            diamGo = null;
            txtTitle = null;
            txtGold = null;
            txtDiam = null;
            btnClose = null;
            btnOk = null;
            scrollView = null;
            grid = null;
            icList = null;
            items = null;
        }

        protected override void Init()
        {
            goldGo = FindChild("window/gold");
            diamGo = FindChild("window/diam");
            txtTitle = this.FindInChild<UILabel>("window/title");
            txtGold = this.FindInChild<UILabel>("window/gold/label");
            txtDiam = this.FindInChild<UILabel>("window/diam/label");
            btnClose = this.FindInChild<Button>("window/btn_close");
            btnOk = this.FindInChild<Button>("window/btn_OK");
            scrollView = this.FindInChild<UIScrollView>("window/scrollView");
            grid = this.FindInChild<UIGrid>("window/scrollView/grid");
            btnClose.onClick = onCloseClick;
            btnOk.onClick = onOkClick;
        }

        protected override void HandleAfterOpenView()
        {
            // Rebuilt on each open, so containers from an earlier opening are not kept in the
            // list.
            icList = new List<ItemContainer>();
            int goldTotal = 0;
            int diamTotal = 0;
            for (int i= 1; i<= items.Count; i++)
            {
                // Slots are named "1".."n". A missing slot is cloned from "1", so the prefab must
                // contain slot "1".
                GameObject icgo = grid.FindChild((i).ToString());
                if (icgo == null)
                {
                    icgo = NGUITools.AddChild(grid.gameObject, grid.FindChild("1"));
                }
                icgo.transform.parent = grid.transform;
                icgo.transform.localPosition = Vector3.zero;
                icgo.transform.localScale = new Vector3(0.7f, 0.7f);
                icgo.SetActive(true);
                ItemContainer itemCon = NGUITools.AddMissingComponent<ItemContainer>(icgo).initContainer();
                icList.Add(itemCon);
                itemCon.setGoods(items[i-1].goodsId, items[i-1].id, true);
                itemCon.updateGoodsSprite(true);
                itemCon.setItemCount(items[i-1].count, true);
                SysItemVo sysItemVo = BaseDataMgr.instance.getGoodsVo(items[i-1].goodsId);
                // Subtype 2 adds to the gold total and subtype 4 to the diamond total. The value
                // is parsed as an int and multiplied by the count, e.g. value "100" with count 3
                // adds 300. Other subtypes add nothing.
                if (sysItemVo.subtype == 2)
                {
                    goldTotal += int.Parse(sysItemVo.value) * items[i - 1].count;
                }
                else if (sysItemVo.subtype == 4)
                {
                    diamTotal += int.Parse(sysItemVo.value) * items[i - 1].count;
                }
            }
            // Resets the scroll position and lays out the grid only after all slots are added.
            scrollView.ResetPosition();
            grid.Reposition();
            txtDiam.text = diamTotal.ToString();
            txtGold.text = goldTotal.ToString();
        }

        protected override void HandleBeforeCloseView()
        {
            // Clears the very list the caller passed in, since OpenView stored the reference
            // rather than a copy.
            items.Clear();
        }

        public void OpenView(List<PGoods> items)
        {
            this.items = items;
            base.OpenView();
        }

        private void onCloseClick(GameObject go)
        {
            CloseView();
        }

        private void onOkClick(GameObject go)
        {
            for (int i=0; i<items.Count; i++)
            {
                // Sends one use request per entry, with the goods' instance id and its whole
                // count.
                Singleton<GoodsControl>.Instance.UseGoodsMany(items[i].id, items[i].count);
            }
            CloseView();
        }
    }
}
