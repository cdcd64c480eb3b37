/*
 * Lets the player pick three equipment items of one kind from the body or bag list into three
 * slots, shows what they compose into and what it costs, and hands the three goods to
 * ComposeSelect for the final choice. selectIds keeps the picked items' Id values in pick order
 * and must stay in step with the slots in items; the list's select markers are redrawn from it.
 * The first pick fixes the GoodsId, sets cost and target, and narrows the bag list to that
 * GoodsId. A ComposeMode update with code 1 and each reopen clear the picks and rebuild the list.
 */
namespace Assets.Scripts.com.game.module.Alchemy.Compose
{
    using global::com.game.consts;
    using global::com.game.data;
    using global::com.game.manager;
    using global::com.game.Public.Message;
    using global::com.game.module.test;
    using global::com.game.vo;
    using Assets.Scripts.com.game.module.Role.Goods;
    using Com.Game.Module.Manager;
    using Com.Game.Module.Role;
    using PCustomDataType;
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using XLua;

    public class ComposeView : BaseView<ComposeView>
    {
        private GameObject itemTemplate;
        private Transform equipTrans;

        private UIToggle body;
        private UIToggle bag;

        private UIGrid grid;

        /// <summary>
        /// Ids of picked items in pick order; the first one drives FilterEquip, and emptying it
        /// resets cost, target and list.
        /// </summary>
        private List<uint> selectIds;

        private List<ItemContainer> items;

        private UISprite consume1;
        private UISprite consume2;
        private UISprite magicCrystalIcon;

        private UILabel num1;
        private UILabel num2;

        private UILabel magicCrystalNum;

        private Button btn;

        private ItemContainer target;

        /// <summary>
        /// Id of the first cost item the player lacks enough of, or 0; set by UpdateCost and
        /// checked by OnCompose.
        /// </summary>
        private uint notEnoughId;


        public override ViewLayer layerType
        {
            get
            {
                return global::com.game.module.test.ViewLayer.NoneLayer;
            }
        }

        protected override void Init()
        {
            magicCrystalNum = FindInChild<UILabel>("info/label");
            magicCrystalIcon = FindInChild<UISprite>("info/magicCrystal");
            magicCrystalIcon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            // The crystal icon's sprite name is the icon of the item config with this id.
            var sysItemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(900004);
            var iconStr = sysItemVo.icon.ToString();
            magicCrystalIcon.spriteName = iconStr;

            grid = FindInChild<UIGrid>("SimpleBag/equipList");
            equipTrans = FindChild("SimpleBag/equipList").transform;
            itemTemplate = FindChild("SimpleBag/equipList/0");
            // The template gets an initialized ItemContainer before being hidden, so every clone
            // made from it in UpdateEquipList already carries one.
            NGUITools.AddMissingComponent<ItemContainer>(itemTemplate).initContainer();
            itemTemplate.SetActive(false);

            body = FindInChild<UIToggle>("SimpleBag/tab/onbody");
            bag = FindInChild<UIToggle>("SimpleBag/tab/onbag");

            // Both tabs share one handler; OnStateChanged acts only on the toggle turning on, so a
            // tab switch rebuilds the list once.
            body.onStateChange = bag.onStateChange = OnStateChanged;

            var item1 = NGUITools.AddMissingComponent<ItemContainer>(FindChild("info/equipInfo/item1")).initContainer();
            var item2 = NGUITools.AddMissingComponent<ItemContainer>(FindChild("info/equipInfo/item2")).initContainer();
            var item3 = NGUITools.AddMissingComponent<ItemContainer>(FindChild("info/equipInfo/item3")).initContainer();
            target = NGUITools.AddMissingComponent<ItemContainer>(FindChild("info/equipInfo/targeItem")).initContainer();

            items = new List<ItemContainer>();
            target.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);

            selectIds = new List<uint>();

            items.Add(item1);
            items.Add(item2);
            items.Add(item3);

            // null binds to the PGoods overload, which clears the slot and hides its close button.
            SetItemData(item1, null);
            SetItemData(item2, null);
            SetItemData(item3, null);

            consume1 = FindInChild<UISprite>("info/consum/gold/icon");
            consume2 = FindInChild<UISprite>("info/consum/item/icon");
            num1 = FindInChild<UILabel>("info/consum/gold/num");
            num2 = FindInChild<UILabel>("info/consum/item/num");

            consume2.atlas = consume1.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");

            btn = FindInChild<Button>("info/btn");
            btn.onClick = OnCompose;

            // Each grid reposition resets the scroll view so the rebuilt list starts at its top.
            grid.onReposition = NGUITools.FindInChild<UIScrollView>(equipTrans.gameObject).ResetPosition;
        }

        private void UpdateNum()
        {
            magicCrystalNum.text = MeVo.instance.magicCrystal.ToString();
        }

        private void RoleModeDataUpdated(object sender, int code)
        {
            if (code == Singleton<RoleMode>.Instance.UPDATE_FORTUNE)
            {
                UpdateNum();
            }
        }

        private void OnCompose(GameObject go)
        {
            // Checks run in order: nothing picked, fewer than three picked, then a lacking cost
            // item, which opens the get-item guide for notEnoughId instead of composing.
            if (selectIds.Count == 0)
            {
                MessageManager.Show(LanguageManager.GetWord("ComposeView_100"));
                return;
            }
            if (selectIds.Count < 3)
            {
                MessageManager.Show(LanguageManager.GetWord("ComposeView_200"));
                return;
            }

            if (notEnoughId!=0)
            {
                Singleton<GoodsGuideToGetView>.Instance.OpenTheView(notEnoughId,true);
                return;
            }

            // Goods are taken in slot order, not pick order, so ComposeSelect's labels follow the
            // slots.
            var goodlist = new List<PGoods>();
            foreach (var item in items)
            {
                goodlist.Add(item.GoodsInfo);
            }
            Singleton<ComposeSelect>.Instance.OpenView(goodlist);
        }

        /// <summary>
        /// Target-slot setter keyed by config id: a nonzero id shows that item's sprite, 0 clears
        /// the slot.
        /// </summary>
        private void SetItemData(ItemContainer item, uint goodsId)
        {
            if (goodsId != 0)
            {
                item.setGoods(goodsId, 0, true);
                item.updateGoodsSprite(true);
            }
            else
            {
                item.Clear();
            }
        }

        /// <summary>
        /// Pick-slot setter: fills the slot from a goods record and wires its close button to
        /// OnRemoveItem; null leaves it empty with the button hidden.
        /// </summary>
        private void SetItemData(ItemContainer item, PGoods p)
        {
            item.Clear();
            if (p == null)
            {
                item.FindChild("btn_close").SetActive(false);
                return;
            }
            item.GoodsInfo = p;
            item.SetBind(p.bind);
            item.updateGoodsSprite(true);

            var close = item.FindInChild<Button>("btn_close");
            close.SetActive(true);
            close.onClick = OnRemoveItem;
        }

        private void OnRemoveItem(GameObject go)
        {
            // The close button is a child of the slot, so its parent holds the slot's
            // ItemContainer.
            var item = go.transform.parent.GetComponent<ItemContainer>();
            // The id is dropped first so that, when it was the last one, ClearSelectItems resets
            // cost and target and rebuilds the list with no GoodsId filter; otherwise only the
            // markers in the current list are redrawn.
            ClearSelectItems(item.Id);
            RemoveItem(item);
            if (selectIds.Count == 0)
                UpdateEquipList();
            else
                UpdateSelectIcon();
        }

        private ItemContainer FindItemById(uint id)
        {
            foreach (var item in items)
            {
                // Empty slots are skipped so a cleared slot never matches.
                if (item.GoodsInfo!=null && item.Id == id)
                {
                    return item;
                }
            }
            return null;
        }

        private void RemoveItem(ItemContainer item)
        {
            item.FindChild("btn_close").SetActive(false);
            item.Clear();
        }

        private void OnStateChanged(bool state)
        {
            if (state)
            {
                UpdateEquipList();
            }
        }

        /// <summary>
        /// Keeps only identified goods; with a pick in place it keeps only the GoodsId of the slot
        /// holding the first picked Id, and with none it keeps equips whose config has a nonzero
        /// target.
        /// </summary>
        private bool FilterEquip(PGoods p)
        {
            if (!IdentifyPGoods.IsIdentify(p))
            {
                return false;
            }
            if (selectIds.Count > 0)
            {
                var id = selectIds[0];
                var item = FindItemById(id);

                return p.goodsId == item.GoodsId;
            }
            var vo = BaseDataMgr.instance.GetDataById<SysEquipVo>(p.goodsId);
            return vo.target != 0;
        }


        private void UpdateEquipList()
        {
            List<PGoods> list;
            // The bag tab lists bag equips; otherwise the list comes from the role's worn equips.
            if (bag.value)
            {
                list = Singleton<GoodsMode>.Instance.GetAllEquipsInBag();
            }
            else
            {
                list = Singleton<RoleMode>.Instance.equipList;
            }

            list = list.FindAll((o) => {
                return FilterEquip(o);
            });

            // Existing children are reused by index and cloned from the template only when the
            // list is longer; e.g. 5 matches with 8 children fills children 0-4 and hides 5-7,
            // keeping active children contiguous at the front.
            var i = 0;
            for (i = 0; i < list.Count; i++)
            {
                var p = list[i];

                ItemContainer item;
                if (equipTrans.childCount > i)
                {
                    item = equipTrans.GetChild(i).GetComponent<ItemContainer>();
                }
                else
                {
                    item = NGUITools.AddChild(equipTrans.gameObject, itemTemplate).GetComponent<ItemContainer>();
                    item.gameObject.name = i.ToString();
                }

                item.onClick = OnClickItem;
                item.GoodsInfo = p;
                item.SetBind(p.bind);
                item.updateGoodsSprite(true);
                item.gameObject.SetActive(true);
                // The marker follows selectIds, so a picked item stays marked after a rebuild.
                NGUITools.FindChild(item.gameObject, "select").SetActive(selectIds.IndexOf(p.id) != -1);
                item.isShowTipsForLongPress = true;
                item.equipTipsModeClick = false;
            }

            var n = equipTrans.childCount;
            for (; i < n; i++)
            {
                equipTrans.GetChild(i).gameObject.SetActive(false);
            }
            grid.Reposition();
        }

        private void OnClickItem(GameObject go)
        {
            // The empty slot is looked up first; null means all three slots are full.
            var empty = GetEmptyItem();
            var item = go.GetComponent<ItemContainer>();
            // Clicking a picked item unpicks it: its slot is cleared, then its id dropped, which
            // resets the view if none remain.
            if (selectIds.IndexOf(item.Id) != -1)
            {
                var curItem = FindItemById(item.Id);
                RemoveItem(curItem);
                ClearSelectItems(item.Id);

                item.FindChild("select").SetActive(false);
            }
            else if (empty != null)
            {
                var id = GetFirstEquipId();
                // Every pick must share the first filled slot's GoodsId.
                if (id != 0 && item.GoodsId != id)
                {

                    MessageManager.Show(LanguageManager.GetWord("ComposeView_300"));
                    return;
                }

                SetItemData(empty, item.GoodsInfo);
                selectIds.Add(item.Id);

                item.FindChild("select").SetActive(true);

                // The first pick sets cost and target from its GoodsId and rebuilds the bag list
                // so it narrows to that GoodsId.
                if (selectIds.Count == 1)
                {
                    UpdateCost(item.GoodsId);
                    UpdateTarget(item.GoodsId);

                    if (bag.value)
                        UpdateEquipList();
                }

                // A pick from the body tab switches to the bag tab, whose toggle handler rebuilds
                // the list with the new filter.
                if (!bag.value)
                {
                    bag.value = true;
                }
            }
            else
            {
                MessageManager.Show(LanguageManager.GetWord("ComposeView_400"));
            }
        }

        private void UpdateTarget(uint sourceGoodsId)
        {
            var vo = BaseDataMgr.instance.GetDataById<SysEquipVo>(sourceGoodsId); 
            // Target config id of the source equip; 0 clears the target slot.
            int goodsId = vo.target;
            SetItemData(target, (uint)goodsId);
        }

        private uint GetFirstEquipId()
        {
            foreach (var item in items)
            {
                if (item.GoodsId != 0)
                {
                    return item.GoodsId;
                }
            }
            return 0;
        }

        public void UpdateCost(uint id = 0)
        {
            // notEnoughId is reset on each call, so it reflects only the latest cost.
            notEnoughId = 0;
            if (id == 0)
            {
                NGUITools.SetActive(consume1, false);
                NGUITools.SetActive(consume2, false);
                num2.text = num1.text = string.Empty;
            }
            else
            {
                NGUITools.SetActive(consume1, true);
                NGUITools.SetActive(consume2, true);
                num2.text = num1.text = string.Empty;

                var equipVo = BaseDataMgr.instance.GetDataById<SysEquipVo>(id);
                var spend = equipVo.spend;

                // spend is read as rows of [item id, count]; only rows 0 and 1 are used and both
                // must exist.
                var goodsId = (uint)spend[0][0];
                var costNum = spend[0][1];
                var itemVo = GoodsConst.GetItemVO(goodsId);
                consume1.spriteName = itemVo.icon;
                num1.text = itemVo.getNumStr(costNum);
                if (costNum > itemVo.num)
                {
                    notEnoughId = goodsId;
                }
                goodsId = (uint)spend[1][0];
                costNum = spend[1][1];
                itemVo = GoodsConst.GetItemVO(goodsId);
                consume2.spriteName = itemVo.icon;
                num2.text = itemVo.getNumStr(costNum);
                // The first row keeps priority: e.g. needing 100 of item A with 50 owned and 2 of
                // item B with 0 owned sets notEnoughId to A.
                if (notEnoughId == 0 && costNum > itemVo.num)
                {
                    notEnoughId = goodsId;
                }
            }
        }

        /// <summary>
        /// First slot with no GoodsId, or null when all three are filled.
        /// </summary>
        private ItemContainer GetEmptyItem()
        {
            foreach (var item in items)
            {
                if (item.GoodsId == 0)
                {
                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// Full reset: drops all picks, empties the slots, unmarks the list and hides the cost.
        /// </summary>
        private void ClearSelectItems()
        {
            selectIds.Clear();
            RemoveItems();
            UpdateSelectIcon();
            UpdateCost(0);
        }

        private void RemoveItems()
        {
            foreach (var item in items)
            {
                RemoveItem(item);
            }
        }

        /// <summary>
        /// Drops one picked id; only when none remain are cost, target and list reset.
        /// </summary>
        private void ClearSelectItems(uint id)
        {
            var index = selectIds.IndexOf(id);
            if (index != -1)
            {
                selectIds.RemoveAt(index);

                if (selectIds.Count == 0)
                {
                    UpdateCost(0);
                    SetItemData(target, 0);
                    UpdateEquipList();
                }
            }
        }

        public void UpdateSelectIcon()
        {
            var count = equipTrans.childCount;
            for (var i = 0; i < count; i++)
            {
                var go = equipTrans.GetChild(i).gameObject;
                if (!go.activeSelf)
                {
                    // UpdateEquipList keeps active children at the front, so the first inactive
                    // one ends the walk.
                    break;
                }
                var item = go.GetComponent<ItemContainer>();
                var id = item.Id;
                NGUITools.FindChild(go, "select").SetActive(selectIds.IndexOf(id) != -1);
            }
        }

        private void DataUpdatedWithParam(object sender, int code, object param)
        {
            // Code 1 clears the picks and slots, rebuilds the unfiltered list and hides the cost.
            if (code == 1)
            {
                ClearSelectItems();
                selectIds.Clear();
                UpdateEquipList();
                UpdateCost();
            }
        }

        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            // Opening always starts on the body tab with nothing picked, an empty target and a
            // fresh crystal count.
            body.value = true;
            ClearSelectItems();
            UpdateEquipList();
            SetItemData(target, 0);
            UpdateNum();
        }

        public override void RegisterUpdateHandler()
        {
            base.RegisterUpdateHandler();
            // Each subscription here is undone in CancelUpdateHandler; adding one in only one
            // place leaves a handler attached after close.
            Singleton<ComposeMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
            Singleton<RoleMode>.Instance.dataUpdated += RoleModeDataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            base.CancelUpdateHandler();
            Singleton<ComposeMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
            Singleton<RoleMode>.Instance.dataUpdated -= RoleModeDataUpdated;
        }

        protected override void HandleBeforeCloseView()
        {
            base.HandleBeforeCloseView();
        }
    }
}
