/*
 * Fills one row of the resource recovery list from a PRewardFind record. The constructor looks up
 * the row's labels, buttons, reward grid and bought marker under the given GameObject. SetData
 * then writes the record's name, count and three prices into them. Each of the three buttons opens
 * a purchase confirmation through ResourceRecoveryMode and, once confirmed, asks for that single
 * reward with its own cost code. The reward icons reuse the grid's existing children and clone the
 * grid's first item for any extra ones, so a wrapper can be built again over a row that is already
 * filled.
 */
using System;
using System.Collections.Generic;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using UnityEngine;

namespace Com.Game.Module.ResourceRecovery
{
    //item
    class RecoveryRightItem {

        private UILabel itemName;
        private UILabel times;
        private Button btn_get_normal;
        private Button btn_get_super;
        private Button btn_get_gold;
        private UILabel normal_price_Label;
        private UILabel super_price_Label;
        private UILabel gold_price_Label;

        private GameObject gameObj;

        private UIGrid RightGrid;
        private GameObject RightGridGameObject;
        private GameObject RightBtn;
        private GameObject IsBuy;

        /// <summary>
        /// All lookups go by child path, so the prefab must keep these names. The super and gold
        /// price labels sit under their own parents but share the child name normal_price_Label.
        /// </summary>
        public RecoveryRightItem(GameObject obj) {
            this.gameObj = obj;
            itemName = NGUITools.FindInChild<UILabel>(obj,"nameLabel");
            btn_get_normal = NGUITools.FindInChild<Button>(obj, "rightBtn/btn_get_normal");
            btn_get_super = NGUITools.FindInChild<Button>(obj, "rightBtn/btn_get_super");
            btn_get_gold = NGUITools.FindInChild<Button>(obj, "rightBtn/btn_get_gold");
            normal_price_Label = NGUITools.FindInChild<UILabel>(obj,"rightBtn/normal_price/normal_price_Label");
            super_price_Label = NGUITools.FindInChild<UILabel>(obj,"rightBtn/super_price/normal_price_Label");
            gold_price_Label = NGUITools.FindInChild<UILabel>(obj,"rightBtn/gold_price/normal_price_Label");
            times = NGUITools.FindInChild<UILabel>(obj,"times");
            RightGrid = NGUITools.FindInChild<UIGrid>(obj,"itemGrid");
            RightGridGameObject = NGUITools.FindChild(obj,"itemGrid/item");
            RightBtn = NGUITools.FindChild(obj,"rightBtn");
            IsBuy = NGUITools.FindChild(obj,"IsBuy");

        }

        public void SetActive(bool isActive){
                gameObj.SetActive(isActive);
        }
        /// <summary>
        /// Each onClick is assigned rather than added to, so calling SetData again on the same row
        /// replaces the earlier handlers instead of stacking them.
        /// </summary>
        public void SetData(PCustomDataType.PRewardFind goods) {
            SysFindBackVo FindBackItem = BaseDataMgr.instance.GetDataById<SysFindBackVo>((uint)goods.id);
            times.text = LanguageManager.GetWord("ResourceRecoveryView_100") + goods.count;
            itemName.text = FindBackItem.name;
            super_price_Label.text = goods.diam.ToString();
            normal_price_Label.text = goods.diamBind.ToString();
            gold_price_Label.text = goods.gold.ToString();
            // A row that is already recovered shows the bought marker and hides all three buttons;
            // otherwise the reverse holds.
            IsBuy.SetActive(goods.isFind);
            RightBtn.SetActive(!goods.isFind);
            // The normal button charges diamBind and asks for reward code 11. Super charges diam
            // with code 1, and gold charges gold through the gold variant with code 2.
            btn_get_normal.onClick = delegate (GameObject obj)
            {
                ResourceRecoveryMode.Instance.ShowAutoBuyViewAndClose(false,"ResourceRecovery_normal",goods.diamBind,true,
                         ()=> {ResourceRecoveryMode.Instance.GetResouceRecoveryRewardOne(goods.id,11);});
                    };
            btn_get_super.onClick = delegate (GameObject obj)
            {
                ResourceRecoveryMode.Instance.ShowAutoBuyViewAndClose(false,"ResourceRecovery_super",goods.diam,false,
                        ()=> {ResourceRecoveryMode.Instance.GetResouceRecoveryRewardOne(goods.id,1);});
                    };
            btn_get_gold.onClick = delegate (GameObject obj)
            {
                ResourceRecoveryMode.Instance.ShowAutoBuyViewAndCloseByGold(false,"ResourceRecovery_gold",goods.gold,
                         ()=> {ResourceRecoveryMode.Instance.GetResouceRecoveryRewardOne(goods.id,2);});
                    };

            List<PCustomDataType.PGoodsSimple> reward = goods.reward;
            int dataCount = reward.Count;
            // Runs up to the larger of the child count and the reward count. With 3 children and 5
            // rewards, slots 0 to 2 are reused and 3 and 4 are cloned. With 5 children and 2
            // rewards, slots 2 to 4 are hidden.
            for (int i = 0; i < RightGrid.transform.childCount || i < dataCount; i++)
            {
                GameObject RightItem = null;
                if (i < RightGrid.transform.childCount)//数据足够
                {
                    RightItem = RightGrid.transform.GetChild(i).gameObject;
                    RightItem.SetActive(true);
                }
                else//数据不足，新加item
                {
                    // Clones are parented under the grid at the origin and shrunk to 0.8 scale;
                    // Reposition at the end lays them out.
                    RightItem = UnityEngine.Object.Instantiate(RightGridGameObject);
                    RightItem.transform.parent = RightGrid.transform;
                    RightItem.transform.localPosition = Vector3.zero;
                    RightItem.transform.localScale = new Vector3(0.8f,0.8f,0.8f);

                }
                if (i < dataCount)//item数据赋值
                {
                    // An ItemContainer is added and initialised only once per icon object, so
                    // reused slots keep their container.
                    if (RightItem.GetComponent<ItemContainer>() == null)
                    {
                        RightItem.AddComponent<ItemContainer>().initContainer();
                    }
                    RightItem.GetComponent<ItemContainer>().setGoods(reward[i].id, 0, true);
                    RightItem.GetComponent<ItemContainer>().updateGoodsSprite(true);
                    RightItem.GetComponent<ItemContainer>().setItemCount(reward[i].count, true);
                }
                else
                {
                    RightItem.SetActive(false);
                }
            }
            RightGrid.Reposition();
        }
    }
}
