/*
 * Drives a panel for one wardrobe entry, chosen by OpenView(fashionId). It shows the entry's name,
 * base attribute, fight point, stars and four enchant attribute slots, and lists owned items from
 * SysFumoDebrisList that the player can feed into a slot counter, or switch to diamond payment
 * instead. Locking slots raises the number of items needed, and every lock change clears the item
 * selection and redraws the slider and grid. The fumo button sends fashionId, the 1-based locked
 * positions and the chosen items through ClosetControl.request6. When ClosetMode raises UPDATE_6,
 * the view redraws and reselects the previous items, capped at what is still in the bag.
 */
using System.Collections.Generic;
using Com.Game.Module.Manager;
using com.game;
using com.game.consts;
using com.game.data;
using com.game.Public.Message;
using com.game.Public.Rules;
using com.game.module.test;
using com.game.utils;
using PCustomDataType;
using UnityEngine;
using com.game.manager;
using Com.Game.Module.Role;
using System;

namespace Com.Game.Module.Closet {
    public class ClosetFumoView : BaseView<ClosetFumoView> {
        /// <summary>
        /// Set by OpenView(uint) before the base OpenView runs; ShowClosetInfo uses it both as the
        /// wardrobe record id and as the SysWardrobeVo config id.
        /// </summary>
        private uint fashionId;
        
        private GameObject gridItemTemplate;
        private UIScrollView scrollView;
        private UIGrid grid;
        private GameObject itemGo;
        private UILabel txtName;
        private UILabel txtAttr;
        private UILabel txtFightPoint;
        private GameObject[] fumoAttrGo;
        private UILabel txtDesc;
        private UILabel txtSliderCount;
        private Button btnFumo;
        private UISlider slider;
        private UISprite icon;
        private UIToggle togDiam;
        private UILabel labelCost;

        /// <summary>
        /// Maps goods id to the count chosen for that item; the sum of its values is compared with
        /// GetFumoNeedItemCount to fill the slider. ModeUpdate swaps in a new dictionary instead of
        /// clearing it, so the old one can be passed to ShowGrid.
        /// </summary>
        private Dictionary<uint, uint> costGoodsDic = new Dictionary<uint, uint>();
        /// <summary>
        /// One-shot override for SelectItem: when nonzero, it replaces the auto-fill count.
        /// clickSelectItem resets it to 0, while setGridItem sets it when restoring a cached
        /// selection.
        /// </summary>
        private uint selectItemCount;

        public override ViewLayer layerType { get { return ViewLayer.NoneLayer; } }
        
        public override ViewType viewType { get { return ViewType.CityView; } }

        public override bool isDestroy { get { return false; } }

        public override int panelID { get { return 135; } }

        protected override void Init() {
            FindInChild<Button>("window/btn_rules").onClick = delegate(GameObject go) {
                RulesView.instance.ShowWindow(panelID, null);
            };

            scrollView = FindInChild<UIScrollView>("window/right/ScrollView");
            grid = FindInChild<UIGrid>("window/right/ScrollView/Grid");
            // The child named "1" is cloned for extra rows and is also reused by setGridItem as
            // the row at index 0.
            gridItemTemplate = grid.transform.Find("1").gameObject;

            txtName = FindInChild<UILabel>("window/left/top/equipname");
            txtAttr = FindInChild<UILabel>("window/left/top/attr");
            txtFightPoint = FindInChild<UILabel>("window/left/top/fightpoint");
            itemGo = FindChild("window/left/top/item");

            labelCost = FindInChild<UILabel>("window/bottom/cost");
            // The item-mode cost label shows this fixed value, and onTogDiam puts the same value
            // back when diamonds are switched off.
            labelCost.text = 10000u.ToString();
            icon = FindInChild<UISprite>("window/bottom/cost/item/icon");
            togDiam = FindInChild<UIToggle>("window/bottom/togDiam");
            // Lets the diamond toggle be cleared again by clicking it, so it works as an on/off
            // switch.
            togDiam.optionCanBeNone = true;
            togDiam.onStateChange = onTogDiam;

            txtDesc = FindInChild<UILabel>("window/bottom/desc");
            btnFumo = FindInChild<Button>("window/bottom/btn_fumo");
            slider = FindInChild<UISlider>("window/bottom/slider");
            txtSliderCount = FindInChild<UILabel>("window/bottom/slider/label");

            // Checks run in order: item mode must have a full slider, then fewer than four locks,
            // and only then is the request sent.
            btnFumo.onClick = delegate(GameObject go) {
                List<PKeyValue> tmpGood = new List<PKeyValue>();
                // In diamond mode no items are sent, so tmpGood stays empty.
                if (!togDiam.value) {
                    //将选择的道具进行投入
                    foreach (var kv in costGoodsDic) {
                        tmpGood.Add(new PKeyValue { key = kv.Key, val = kv.Value });
                    }
                }

                // A full slider means the chosen counts reach the amount needed for the current
                // number of locks.
                if (!togDiam.value) {
                    //道具不满足
                    if (tmpGood.Count <= 0 || slider.value < 1) {
                        MessageManager.Show(LanguageManager.GetWord("ClosetFumoView_100"));
                        return;
                    }
                }
                // Locked positions are collected here and also sent with the request.
                List<byte> lockPosList = GetLockPosList();
                //判断是否锁定了四个属性
                if (lockPosList.Count >= 4) {//锁定了四个属性
                    MessageManager.Show(LanguageManager.GetWord("ClosetFumoView_200"));
                    return;
                }

                Singleton<ClosetControl>.Instance.request6(fashionId, lockPosList, tmpGood);
            };

            // Four fixed attribute slots, found under child names "1" to "4"; their lock toggles
            // drive GetLockPosList.
            fumoAttrGo = new GameObject[4];
            for (int i = 0; i < fumoAttrGo.Length; ++i) {
                fumoAttrGo[i] = FindChild("window/left/fumo/" + (i + 1));
                var go = fumoAttrGo[i];
                // Each lock change swaps the lock/unlock icons, recomputes the diamond cost and
                // drops any chosen items, because the required count depends on the lock count.
                NGUITools.FindInChild<UIToggle>(go, "lock").onStateChange = delegate(bool b) {
                    NGUITools.FindChild(go, "lock/lock").SetActive(b);
                    NGUITools.FindChild(go, "lock/unlock").SetActive(!b);

                    if (togDiam.value) {
                        var data = BaseDataMgr.instance.GetDataById<SysPriceVo>(4774u);
                        // Diamond cost is the needed item count times diam[0]; with two locks it
                        // is 10 * diam[0].
                        labelCost.text = (GetFumoNeedItemCount() * data.diam[0]).ToString();
                    }
                    //道具选择清空
                    costGoodsDic.Clear();
                    // ShowSlider runs after the clear, so it reflects the new required count with
                    // nothing chosen.
                    ShowSlider();
                    ShowGrid();
                    //拥有四个锁定属性
                    if (b && GetLockPosList().Count >= 4) {
                        MessageManager.Show(LanguageManager.GetWord("ClosetFumoView_300"));
                        // UIToggle.current is the toggle that just changed, so a fourth lock is
                        // undone right away.
                        UIToggle.current.value = false;
                    }
                };
            }
        }

        //道具钻石开关响应（触发）
        private void onTogDiam(bool state) {
            //消耗钻石计算
            var data = BaseDataMgr.instance.GetDataById<SysPriceVo>(4774u);
            // The cost icon follows the toggle state: one sprite for diamonds, another for the
            // item cost.
            icon.spriteName = state ? "icon_ls_1" : "icon_yb_1";
            {
                // With diamonds on and one lock, the label shows 5 * diam[0]; with diamonds off,
                // it shows the fixed item-mode value.
                labelCost.text = (state? (GetFumoNeedItemCount() * data.diam[0]) : 10000u).ToString();
            }
            //点击
            if (state) {
                // Switching to diamonds drops the item selection and redraws the grid so no row
                // stays marked as chosen.
                costGoodsDic.Clear();
                ShowGrid();
            }

            // In diamond mode ShowSlider shows the slider as full.
            ShowSlider();
        }

        protected override void HandleAfterOpenView() {
            //道具选择清空
            costGoodsDic.Clear();
            // Opening passes resetLock true, so every lock toggle starts unchecked.
            ShowClosetInfo(true);
            ShowGrid();
            ShowSlider();
        }

        protected override void HandleBeforeCloseView() {
        }

        public override void RegisterUpdateHandler() {
            // Paired with CancelUpdateHandler so ModeUpdate only listens while registered.
            Singleton<ClosetMode>.Instance.dataUpdated += ModeUpdate;
        }

        public override void CancelUpdateHandler() {
            Singleton<ClosetMode>.Instance.dataUpdated -= ModeUpdate;
        }

        private void ModeUpdate(object sender, int code) {
            if (sender == Singleton<ClosetMode>.Instance && code == Singleton<ClosetMode>.Instance.UPDATE_6) {
                // The slider is zeroed and a new dictionary is set before ShowGrid, so
                // SelectItem's full-slider check does not stop the previous choices from being
                // reselected.
                var cacheCostGoods = costGoodsDic;
                slider.value = 0;
                costGoodsDic = new Dictionary<uint, uint>();
                //刷新数据
                ShowClosetInfo();
                ShowGrid(false, cacheCostGoods);
                ShowSlider();
            }
        }

        //更新衣柜基础信息
        private void ShowClosetInfo(bool resetLock = false) {
            var id = fashionId;
            //取出时装衣柜数据
            PWardrobe data = Singleton<ClosetMode>.Instance.getMyWardrobe(id);
            //SysWardrobeVo 衣柜配置表
            SysWardrobeVo sysData = BaseDataMgr.instance.GetDataById<SysWardrobeVo>(id);
            Singleton<Com.Game.Module.Manager.ItemManager>.Instance.InitItem(itemGo, id, ItemType.Wardrobe);
            // The first entry of att is used as the attribute type for the label.
            int attrType = (int)sysData.att[0];
            uint attrCount = Singleton<ClosetMode>.Instance.GetClosetBaseAttr(id);
            //衣柜名字
            txtName.text = Singleton<ClosetMode>.Instance.GetClosetName(sysData.name);
            //衣柜属性
            txtAttr.text = ColorUtils.SetTextColor(VoUtils.GetRoleAttr(attrType) + "：", attrCount.ToString());
            //计算战力
            txtFightPoint.text = ColorUtils.SetTextColor(LanguageManager.GetWord("ClosetFumoView_400"), Singleton<ClosetMode>.Instance.GetFightPoint(data).ToString());
            // Star display is driven by the record's strenLvl.
            Singleton<ClosetView>.Instance.SetStar(FindChild("window/left/top/stars"), data.strenLvl);

            //当前属性
            showFumoAttr(data, resetLock);
        }

        //附魔属性下面
        private void showFumoAttr(PWardrobe data, bool resetLock = false) {
            for (var i = 0; i < fumoAttrGo.Length; ++i) {
                var txt = NGUITools.FindInChild<UILabel>(fumoAttrGo[i], "txt"); //下边的属性
                var lockToggle = NGUITools.FindInChild<UIToggle>(fumoAttrGo[i], "lock"); //锁按钮
                // Slots past enchantAttr.Count show a placeholder with a hidden lock, and locks
                // appear only once all four attributes exist.
                if (i < data.enchantAttr.Count) {
                    txt.text = Singleton<ClosetMode>.Instance.GetFumoAttrDesc(data.enchantAttr[i]);
                    lockToggle.SetActive(data.enchantAttr.Count >= 4); //拥有四个属性之后显示
                } else {
                    //未开启属性
                    txt.text = string.Format("[ba926e]{0}[-]", LanguageManager.GetWord("ClosetFumoView_500"));
                    lockToggle.SetActive(false);
                }

                // Only the open path resets locks; refreshes after a request keep the player's
                // locks.
                if (resetLock)
                    lockToggle.value = false;

            }

            //描述
            txtDesc.text = data.enchantAttr.Count < 4 ? LanguageManager.GetWord("ClosetFumoView_600") : LanguageManager.GetWord("ClosetFumoView_700");
        }

        /// <summary>
        /// Hides every row, then activates one row per owned item. Each row sits at its list index,
        /// so rows for unowned entries stay hidden.
        /// </summary>
        private void ShowGrid(bool resetScrollView = true, Dictionary<uint, uint> cacheCostGoods = null) {
            var list = Singleton<ClosetMode>.Instance.SysFumoDebrisList;
            int i = 0;
            for (i = 0; i < grid.transform.childCount; i++) {
                grid.transform.GetChild(i).gameObject.SetActive(false);
            }

            for (i = 0; i < list.Count; i++) {
                // Entries with zero in the bag are skipped and never shown.
                if (Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)list[i].id) > 0)//只显示数量大于0的
                    setGridItem(i, list[i], cacheCostGoods);
            }

            grid.Reposition();
            if (resetScrollView)
                scrollView.ResetPosition();
        }

        private void setGridItem(int index, SysItemVo sysData, Dictionary<uint, uint> cacheCostGoods = null) {
            GameObject itemObj;
            // Rows are reused by index and cloned from the template only when the grid has too few
            // children.
            if (index < grid.transform.childCount) {
                //cached item
                itemObj = grid.transform.GetChild(index).gameObject;
            } else {
                itemObj = NGUITools.AddChild(grid.gameObject, gridItemTemplate);
            }

            itemObj.SetActive(true);
            // The row name holds the goods id, which SelectItem parses back with uint.Parse.
            itemObj.name = sysData.id.ToString();

            var name = NGUITools.FindInChild<UILabel>(itemObj, "name");
            name.text = ColorUtils.GetEquipColor(sysData.type, sysData.name);

            var container = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(itemObj, "item"));
            container.initContainer();
            container.setTipsActive(false);
            container.setGoods((uint)sysData.id, 0);
            container.updateGoodsSprite();
            // The container's own collider is turned off; clicks are handled by the Button on
            // itemObj set below.
            container.GetComponent<BoxCollider>().enabled = false;

            var count = Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)sysData.id);
            if (count <= 0) {
                var spGray = NGUITools.FindInChild<UISprite>(itemObj, "item/icon");
                spGray.IsGray = true;
                itemObj.GetComponent<Button>().onClick = null;
                container.labelNumber.text = string.Empty;
            } else {
                itemObj.GetComponent<Button>().onClick = clickSelectItem;
                container.labelNumber.text = count.ToString();
            }

            // The btn_d marker starts hidden and is shown by SelectItem once the row is chosen.
            NGUITools.FindChild(itemObj, "btn_d").SetActive(false);
           
            // A cached selection is restored, capped at the current bag count: if 5 were cached
            // but 3 remain, 3 are selected.
            if (count > 0 && cacheCostGoods != null && cacheCostGoods.ContainsKey((uint)sysData.id)) {
                var c = cacheCostGoods[(uint)sysData.id];
                selectItemCount = (c > count ? (uint)count : c);
                SelectItem(itemObj);
            }

        }

        //自动添加道具
        private void clickSelectItem(GameObject go) {
            // Clearing the override makes SelectItem auto-fill as many as still fit.
            selectItemCount = 0;
            SelectItem(go);
        }

        private void SelectItem(GameObject go) {
            //判断钻石
            if (togDiam.value) {
                MessageManager.Show(LanguageManager.GetWord("ClosetFumoView_800"));
                return;
            }
            //已经选满了
            if (slider.value >= 1) {
                // Once the need is met, further clicks add nothing.
                return;
            }

            var ic = NGUITools.FindInChild<ItemContainer>(go, "item");
            var goodsId = uint.Parse(go.name);
            //拥有数量
            var ownCount = (uint)Singleton<GoodsMode>.Instance.getGoodsCountInBag(goodsId);
            //当前所需数量
            var sCount = GetCostCount();
            //所需数量
            var fumoItemCount = GetFumoNeedItemCount();
            // Auto-fill takes all owned items if they fit, else only the remainder. With 5 needed
            // and 2 chosen, owning 4 adds 3, and owning 2 adds 2.
            uint addCount = sCount + ownCount <= fumoItemCount ? ownCount : (fumoItemCount - sCount);
            // A restored selection count wins over the auto-fill amount.
            if (selectItemCount != 0) {
                addCount = selectItemCount;
            }
            sCount += addCount;
            costGoodsDic.Add(goodsId, addCount);

            ic.labelNumber.text = string.Format("{0}/{1}", addCount, ownCount);
            ShowSlider();

            var btn_d = NGUITools.FindChild(go, "btn_d");
            btn_d.SetActive(true);
            // After selection, each further click on the row takes one item back. At zero the
            // entry is removed and the row's handler goes back to clickSelectItem.
            go.GetComponent<Button>().onClick = delegate {
                //道具选择部分逻辑 自动选择
                costGoodsDic[goodsId]--;
                if (costGoodsDic[goodsId] > 0) {//道具数目做批量选择
                    ic.labelNumber.text = string.Format("{0}/{1}", costGoodsDic[goodsId], ownCount);
                }
                else {
                    costGoodsDic.Remove(goodsId);
                    ic.labelNumber.text = ownCount.ToString();
                    btn_d.SetActive(false);
                    go.GetComponent<Button>().onClick = clickSelectItem;//重新设置点击事件
                }
                ShowSlider();
            };
        }

        //投入道具槽
        private void ShowSlider() {
            //滑动条 投入道具百分比计算
            var costCount = GetCostCount();
            //投入道具所需总数量
            var fumoItemCount = GetFumoNeedItemCount();
            //按钮使用钻石开关
            if (togDiam.value) {
                // With diamonds on, the slider shows the full requirement whatever items were
                // chosen.
                costCount = fumoItemCount;
            }
            // Float division gives the fill ratio: 3 chosen of 5 gives 0.6, and the fumo button
            // needs 1.
            slider.value = costCount / (fumoItemCount * 1f);
            txtSliderCount.text = string.Format("{0}/{1}", costCount, fumoItemCount);
        }

        //计算当前已选道具数量
        private uint GetCostCount() {
            uint costCount = 0;
            foreach (var c in costGoodsDic.Values) {
                costCount += c;
            }
            return costCount;
        }

        //道具槽数量计算
        //锁定0、1、2、3个属性分别需要2、5、10、20个道具
        private uint GetFumoNeedItemCount() {
            // Four locks fall through to the default of 2, but the button and lock handlers block
            // a fourth lock.
            switch (GetLockPosList().Count) {
                case 0:
                    return 2;
                case 1:
                    return 5;
                case 2:
                    return 10;
                case 3:
                    return 20;
            }
            return 2;
        }

        //人为锁定属性pos列表
        private List<byte> GetLockPosList() {
            List<byte> lockPosList = new List<byte>();
            for (byte i = 0; i < fumoAttrGo.Length; ++i) {
                if (NGUITools.FindInChild<UIToggle>(fumoAttrGo[i], "lock").value) {
                    // Positions are stored as 1-based, so the first slot is 1.
                    lockPosList.Add((byte)(i + 1));
                }
            }
            return lockPosList;
        }

        /// <summary>
        /// Stores the id before opening, since the base OpenView alone would reuse whatever id was
        /// set last.
        /// </summary>
        public void OpenView(uint fashionId) {
            this.fashionId = fashionId;
            OpenView();
        }
    }
}
