/*
 * Runs a popup that appraises one piece of equipment five times in one request, lets the player
 * keep one of the new rolls, and shows the item and gold cost. OpenView(equipId, curEquip) stores
 * the target before opening, and HandleAfterOpenView then fills the slots and the cost labels.
 * Slot 0 shows the attributes already on the equipment, and the other slots show entries of
 * IdentifyMode.NewAppraiseAttrs for that id. Change events from GoodsMode and IdentifyMode redraw
 * the cost or the slots. When the new rolls belong to the piece currently worn, a fight power
 * request goes out first, and GoodsMode.isShowEquipIdentify5 links that request to the later
 * UpdateListPower call that shows the power differences.
 */
using System;
using System.Collections.Generic;
using Com.Game.Module.Role;
using UnityEngine;
using com.game;
using com.game.module.test;
using System.Linq;
using com.game.vo;
using com.game.consts;
using PCustomDataType;
using com.game.manager;
using com.game.utils;
using Com.Game.Module.Manager;
using Assets.Scripts.com.game.module.Identify;

namespace com.game.module.Identify
{
    /// <summary>
    /// Window for the multi-appraisal; it reads its target from equipId and curEquip, so
    /// OpenView(uint, PGoods) has to be used rather than the bare OpenView.
    /// </summary>
    class MultiIdentifyView : BaseView<MultiIdentifyView>
    {
        public override string url
        {
            get { return "UI/Identify/MultiIdentifyView.assetbundle"; }
        }
        public override bool isDestroy
        {
            get { return true; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override bool IsShowMoney
        {
            get { return true; }
        }

        /// <summary>
        /// One entry per child of "grid", in child order; slot 0 holds the current attributes, and
        /// slot i shows new roll i-1 and sends i to AppraiseSave.
        /// </summary>
        List<Item> listItem;

        UISprite spItemCost;
        UILabel labelItemCost;
        UILabel labelGoldCost;

        /// <summary>
        /// Set only by OpenView(uint, PGoods); every refresh looks the equipment up again by this
        /// id.
        /// </summary>
        uint equipId;
        PGoods curEquip;

        protected override void Init()
        {
            base.Init();
            listItem = new List<Item>();
            int index = 0;
            // onItem finds a slot by parsing the clicked object's name, so each child's name must
            // be its position in this order.
            foreach (Transform child in FindInChild<Transform>("grid"))
            {
                Item item = new Item();
                item.Init(child.gameObject, onItem, index);
                listItem.Add(item);
                ++index;
            }

            spItemCost = FindInChild<UISprite>("itemCost/icon");
            spItemCost.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            // Same goods id that onIdentify and setCost count in the bag as the per-appraisal item
            // cost.
            spItemCost.spriteName = 100020u.ToString();
            labelItemCost = FindInChild<UILabel>("itemCost/cost");
            labelGoldCost = FindInChild<UILabel>("goldCost/cost");

            FindInChild<Button>("btnClose").onClick = (GameObject o) => { CloseView(); };
            FindInChild<Button>("btnSubmit").onClick = onSubmit;
            FindInChild<Button>("btnIdentify").onClick = onIdentify;
        }

        private void onIdentify(GameObject go)
        {
            // Needs gold for five appraisals of the "again" kind; when isGoldEnough returns false,
            // nothing further happens.
            if (!GoodsConst.isGoldEnough((int)Singleton<IdentifyMode>.Instance.GetGoldCost(GoodsConst.GetEquipPGoodsInfoById(equipId), IdentifyView.IdentifyViewType.again) * 5, null)) return;
            int count = Singleton<GoodsMode>.Instance.getGoodsCountInBag(100020, -1);
            // Example: with a per-appraisal item cost of 3, cost is 15; holding 12 opens the guide
            // view for goods 100020 and sends no request.
            uint cost = Singleton<IdentifyMode>.Instance.GetItemCost(GoodsConst.GetEquipPGoodsInfoById(equipId)) * 5;
            if (count < cost)
            {
                Singleton<Assets.Scripts.com.game.module.Role.Goods.GoodsGuideToGetView>.Instance.OpenTheView(100020, true);
                return;
            }
            // The 5 passed here matches the multiplier used in both cost checks above.
            Singleton<IdentifyControl>.Instance.Identify(GoodsConst.GetEquipPGoodsInfoById(equipId), false, 5);
        }

        /// <summary>
        /// The highlighted slot; every redraw of the slots resets it to slot 0.
        /// </summary>
        Item itemSelect;
        private void onSubmit(GameObject go)
        {
            if (itemSelect == null) return;

            // Slot 0 is the equipment's current attributes, so choosing it saves nothing.
            if (itemSelect.Index == 0) return;

            // The slot index becomes the byte sent to the server; slot i displays newlist[i-1], so
            // index 1 keeps the first new roll.
            Singleton<IdentifyControl>.Instance.AppraiseSave(GoodsConst.GetEquipPGoodsInfoById(equipId), (byte)itemSelect.Index);
        }

        public override void RegisterUpdateHandler()
        {
            base.RegisterUpdateHandler();
            // Both sources feed the same handler, and CancelUpdateHandler has to remove both, or a
            // closed view would keep receiving events.
            Singleton<GoodsMode>.Instance.dataUpdated += DataUpdated;
            Singleton<IdentifyMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            base.CancelUpdateHandler();
            Singleton<GoodsMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<IdentifyMode>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            base.DataUpdated(sender, code);
            // Events are told apart by sender first, because each model numbers its own codes.
            if (sender == Singleton<GoodsMode>.Instance)
            {
                if (code == Singleton<GoodsMode>.Instance.UPDATE_GOODS)
                {
                    setCost();
                }

                // Fight power results have arrived; after UpdateListPower has used the flag to
                // show them, it is cleared so the next refresh can request again.
                if (code == Singleton<GoodsMode>.Instance.UPDATE_FINALPOWER_BY_IDENTIFY_FIVE)
                {
                    UpdateListPower();

                    Singleton<GoodsMode>.Instance.isShowEquipIdentify5 = false;
                }
            }
            else if (sender == Singleton<IdentifyMode>.Instance)
            {
                // Codes 25 and 26 from IdentifyMode both redraw every slot.
                if (code == 25)
                {
                    setIdentifyInfo();
                }

                if (code == 26)
                {
                    setIdentifyInfo();
                }
            }
        }

        /// <summary>
        /// Example: 12 items held against a cost of 15 shows "12" in the second (shortage) color
        /// followed by "/15"; the gold label compares five "again" costs with the player's gold the
        /// same way.
        /// </summary>
        private void setCost()
        {
            int count = Singleton<GoodsMode>.Instance.getGoodsCountInBag(100020, -1);
            uint cost = Singleton<IdentifyMode>.Instance.GetItemCost(GoodsConst.GetEquipPGoodsInfoById(equipId)) * 5;
            string color = count >= cost ? "[1aba00]" : "[ee0001]";
            labelItemCost.text = ColorUtils.GetColorText(color, count.ToString()) + ColorConst.Color1Text("/" + cost);
            uint gold = Singleton<IdentifyMode>.Instance.GetGoldCost(GoodsConst.GetEquipPGoodsInfoById(equipId), IdentifyView.IdentifyViewType.again) * 5;
            color = MeVo.instance.gold >= gold ? "[1aba00]" : "[ee0001]";
            labelGoldCost.text = ColorUtils.GetColorText(color, gold.ToString());
        }

        /// <summary>
        /// One slot of the grid: its background sprite, a check mark and an attribute label.
        /// </summary>
        class Item
        {
            public GameObject go;

            public GameObject gou;

            UILabel labelAttr;
            UILabel lab_fight2;
            UISprite spr_jiantou;

            UISprite spBg;

            public int Index;

            public void Init(GameObject go, UIWidgetContainer.VoidDelegate onClick, int index)
            {
                this.go = go;
                // The check mark starts hidden; only Choose(true) shows it.
                gou = NGUITools.FindChild(go, "gou");
                gou.SetActive(false);
                labelAttr = NGUITools.FindInChild<UILabel>(go, "attr");
                spBg = go.GetComponent<UISprite>();
                go.GetComponent<UIWidgetContainer>().onClick = onClick;
                Index = index;
            }

            /// <summary>
            /// Selection is shown both by swapping the background sprite and by toggling the check
            /// mark.
            /// </summary>
            public void Choose(bool value = true)
            {
                spBg.spriteName = value ? "diban07" : "diban06";
                gou.SetActive(value);
            }

            public void SetInfo(List<PEquipAppraise> list)
            {
                // A null list clears the label, which is how slots without a roll are emptied.
                labelAttr.text = list == null ? string.Empty : GoodsConst.getEquipAttrStr(list, false);
            }
        }

        /// <summary>
        /// byte.Parse throws on a name that is not a number from 0 to 255, and an index past
        /// listItem throws too.
        /// </summary>
        private void onItem(GameObject go)
        {
            // Clears the old highlight before moving, so only one slot looks selected.
            if (itemSelect != null) itemSelect.Choose(false);
            itemSelect = listItem[byte.Parse(go.name)];
            itemSelect.Choose(true);
        }

        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            // Slots are drawn before the cost, and both read the equipment by equipId.
            setIdentifyInfo();
            setCost();
        }

        bool isfitstOpen = true;

        private void setIdentifyInfo()
        {
            // The equipment's own attributes come from its first equip entry and always go to slot
            // 0.
            List<PEquipAppraise> list = GoodsConst.GetEquipPGoodsInfoById(equipId).equip[0].appraiseAttr;
            if (itemSelect != null) itemSelect.Choose(false);
            listItem[0].SetInfo(list);
            itemSelect = listItem[0];
            itemSelect.Choose(true);
            List<PEquipAppraiseArray> newlist;
            // TryGetValue leaves newlist null when the equipment has no pending rolls.
            Singleton<IdentifyMode>.Instance.NewAppraiseAttrs.TryGetValue(equipId, out newlist);

            if (newlist != null)
            {
                if (newlist.Count > 0)
                {
                    // Looks up what is worn in the same position as curEquip, to learn whether the
                    // rolls are for equipped gear.
                    PGoods cureqiup = Singleton<RoleMode>.Instance.getEquipByPos(curEquip.pos, MeVo.instance.EquipSet);
                    if (cureqiup != null)
                    {
                        // Worn gear with no request pending: the request is sent and slots 1 and
                        // up are left as they were until the power result event calls
                        // UpdateListPower.
                        if (cureqiup.id == curEquip.id && !Singleton<GoodsMode>.Instance.isShowEquipIdentify5)
                        {
                            #region 跳转界面请求战力

                            // Set before sending so that a second refresh before the reply does
                            // not request again.
                            Singleton<GoodsMode>.Instance.isShowEquipIdentify5 = true;
                            Singleton<GoodsControl>.Instance.RequestCalcFight31(2, 2, cureqiup.id);

                            #endregion
                        }
                        else
                        {
                            // Example with 6 slots and 3 rolls: slots 1 to 3 get newlist[0] to
                            // newlist[2], slots 4 and 5 are cleared, and every power label is
                            // hidden.
                            for (int i = 1; i < listItem.Count; i++)
                            {
                                listItem[i].SetInfo(newlist != null && newlist.Count >= i ? newlist[i - 1].list : null);
                                listItem[i].Choose(false);

                                UILabel label = NGUITools.FindInChild<UILabel>(listItem[i].go, "powerLabel/title");
                                UISprite spr_titlejiantou = NGUITools.FindInChild<UISprite>(listItem[i].go, "powerLabel/title/spr_jiantou");
                                GameObject powerObj = NGUITools.FindChild(listItem[i].go, "powerLabel");
                                powerObj.SetActive(false);
                                NGUITools.SetActive(label, false);
                                NGUITools.SetActive(spr_titlejiantou, false);
                            }
                        }
                    }
                    else
                    {
                        for (int i = 1; i < listItem.Count; i++)
                        {
                            listItem[i].SetInfo(newlist != null && newlist.Count >= i ? newlist[i - 1].list : null);
                            listItem[i].Choose(false);

                            UILabel label = NGUITools.FindInChild<UILabel>(listItem[i].go, "powerLabel/title");
                            UISprite spr_titlejiantou = NGUITools.FindInChild<UISprite>(listItem[i].go, "powerLabel/title/spr_jiantou");
                            GameObject powerObj = NGUITools.FindChild(listItem[i].go, "powerLabel");
                            powerObj.SetActive(false);
                            NGUITools.SetActive(label, false);
                            NGUITools.SetActive(spr_titlejiantou, false);
                        }
                    }
                }
                else
                {
                    // An empty roll list still goes through UpdateListPower, which clears slots 1
                    // and up and shows power only if the flag is set.
                    UpdateListPower();
                }
            } else
            {
                // No entry for this equipment: every extra slot is emptied and its power display
                // hidden.
                for (int i = 1; i < listItem.Count; i++)
                {
                    listItem[i].SetInfo(newlist != null && newlist.Count >= i ? newlist[i - 1].list : null);
                    listItem[i].Choose(false);

                    UILabel label = NGUITools.FindInChild<UILabel>(listItem[i].go, "powerLabel/title");
                    UISprite spr_titlejiantou = NGUITools.FindInChild<UISprite>(listItem[i].go, "powerLabel/title/spr_jiantou");
                    GameObject powerObj = NGUITools.FindChild(listItem[i].go, "powerLabel");
                    powerObj.SetActive(false);
                    NGUITools.SetActive(label, false);
                    NGUITools.SetActive(spr_titlejiantou, false);
                }
            }
        }

        /// <summary>
        /// Repeats the slot fill from setIdentifyInfo, then adds a power difference per slot from
        /// GoodsMode.powerlist; `new` hides an inherited member of the same name.
        /// </summary>
        new void UpdateListPower()
        {
            List<PEquipAppraise> list = GoodsConst.GetEquipPGoodsInfoById(equipId).equip[0].appraiseAttr;
            if (itemSelect != null) itemSelect.Choose(false);
            listItem[0].SetInfo(list);
            itemSelect = listItem[0];
            itemSelect.Choose(true);
            List<PEquipAppraiseArray> newlist;
            Singleton<IdentifyMode>.Instance.NewAppraiseAttrs.TryGetValue(equipId, out newlist);
            for (int i = 1; i < listItem.Count; i++)
            {
                listItem[i].SetInfo(newlist != null && newlist.Count >= i ? newlist[i - 1].list : null);
                listItem[i].Choose(false);

              
                UILabel label = NGUITools.FindInChild<UILabel>(listItem[i].go, "powerLabel/title");
                UISprite spr_titlejiantou = NGUITools.FindInChild<UISprite>(listItem[i].go, "powerLabel/title/spr_jiantou");
                GameObject powerObj = NGUITools.FindChild(listItem[i].go, "powerLabel");

                // Power is shown only while the request flag is set and powerlist has an entry for
                // roll i-1.
                if (Singleton<GoodsMode>.Instance.powerlist.Count > 0 && Singleton<GoodsMode>.Instance.isShowEquipIdentify5 && Singleton<GoodsMode>.Instance.powerlist.Count >= i)
                {
                    powerObj.SetActive(true);
                    NGUITools.SetActive(label,true);
                    // Example: powerlist[0] = 1250 and FightPoint = 1200 give "50" in the blue
                    // color; 1150 would give "-50" in red.
                    label.text = ((int)(Singleton<GoodsMode>.Instance.powerlist[i - 1] - MeVo.instance.FightPoint)).ToString();
                    label.color = Singleton<GoodsMode>.Instance.powerlist[i - 1] > MeVo.instance.FightPoint ? ColorConst.BLUEItem_COLOR : ColorConst.RED_COLOR;
                    NGUITools.SetActive(spr_titlejiantou, false);
                    // Equal power hides the arrow, and the label stays red because the blue color
                    // needs a strictly higher value.
                    if (Singleton<GoodsMode>.Instance.powerlist[i - 1] == MeVo.instance.FightPoint)
                    {
                        NGUITools.SetActive(spr_titlejiantou, false);
                    }
                    else if (Singleton<GoodsMode>.Instance.powerlist[i - 1] > MeVo.instance.FightPoint)
                    {
                        NGUITools.SetActive(spr_titlejiantou, true);
                        // Higher power uses "updown" and lower uses "updown1"; both are set to the
                        // same rotation.
                        spr_titlejiantou.spriteName = "updown";
                        spr_titlejiantou.transform.localRotation = Quaternion.Euler(0, 0, 180);
                    }
                    else
                    {
                        NGUITools.SetActive(spr_titlejiantou, true);
                        spr_titlejiantou.spriteName = "updown1";
                        spr_titlejiantou.transform.localRotation = Quaternion.Euler(0, 0, 180);
                    }
                    if (Singleton<GoodsMode>.Instance.powerlist.Count < i)
                    {
                        NGUITools.SetActive(spr_titlejiantou, false);
                    }
                }
                else
                {
                    powerObj.SetActive(false);
                    NGUITools.SetActive(label, false);
                    NGUITools.SetActive(spr_titlejiantou, false);
                }
            }
        }

        public void OpenView(uint equipId, PGoods curEquip)
        {
            // Stored before OpenView so that HandleAfterOpenView can already read them.
            this.equipId = equipId;
            this.curEquip = curEquip;
            OpenView();
        }



    }
}
