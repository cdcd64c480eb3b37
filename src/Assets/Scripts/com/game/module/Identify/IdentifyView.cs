/*
 * Runs a Unity NGUI panel for appraising one piece of equipment, either as a first appraisal or as
 * a repeated one that shows current and newly rolled attributes with a save button. On open it
 * shows a SimpleBagView beside the panel: showRule filters which goods the bag lists, and
 * selectEquip puts the picked goods into the slot, refreshes the gold and item cost labels and
 * removes it from the bag. The main button checks gold and item stock, may route through an
 * acquisition or auto-buy view, then sends the request through IdentifyControl. Replies come back
 * as IdentifyMode, GoodsMode and RoleMode events handled in DataUpdated and DataUpdatedWithParam.
 * curEquip, costGoodsId, openId and identifyViewType are shared by almost every method, and
 * OpenView sets the type and id before the base open runs.
 */
using Com.Game.Module.Role;
using com.game;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.Public.Rules;
using com.game.vo;
using Com.Game.Module.Waiting;
using UnityEngine;
using com.game.utils;
using com.game.module.Alchemy;
using com.game.module.Alchemy.SimpleBag;
using com.game.module.Constellation;
using com.game.module.Identify;
using com.game.module.Role.Equip;
using com.game.module.test;
using Com.Game.Utils;
using System;
using System.Linq;
using com.game.module.Mall;
using Assets.Scripts.com.game.module.Role.Goods;
using System.Collections.Generic;

namespace Assets.Scripts.com.game.module.Identify
{
    /// <summary>
    /// Derives from a base generic over this class; the layer and panel id overrides below are what
    /// the base reads.
    /// </summary>
    class IdentifyView : BaseView<IdentifyView>
    {
        /// <summary>
        /// Set by OpenView. Only first and again are tested for specially; any other value takes
        /// the non-first branches, giving panel id 176, the re-appraise layout, cost item 100020
        /// and the Equip_ReIdentify bag state.
        /// </summary>
        public IdentifyViewType identifyViewType;
        /// <summary>
        /// 打开类型
        /// </summary>
        public enum IdentifyViewType
        {
            first = 0,
            again = 1,
            compose = 2,
            reborn = 3,
            zhuanzhi = 4,
            exchange = 5,
        }
        private UILabel itemCount;
        private UILabel gold;
        private UILabel txtDesc;
        private UISprite goldIcon;
        private UISprite itemIcon;
        private UISprite costItemIcon;
        private UIToggle autoBuy;
        public Button btn;
        public Button rm;
        public Button btnMulti;
        private ItemContainer equip;
        /// <summary>
        /// Goods currently in the slot, or null when the slot is empty; the cost labels then show
        /// zero and the identify and multi buttons do nothing.
        /// </summary>
        private PCustomDataType.PGoods curEquip = null;
        /// <summary>
        /// Goods id to preselect on open; zero makes selectOpenId pick the first candidate and
        /// store its id here.
        /// </summary>
        private uint openId = 0;
        /// <summary>
        /// Goods id of the consumed item; setUIByViewType overwrites it with 100019 in first mode
        /// and 100020 otherwise, before the count label is refreshed.
        /// </summary>
        private uint costGoodsId = 100019;
        private GameObject againObj;
        private Button btnSave;
 
        private GameObject curAttr;
        private GameObject newAttr;
        private GameObject firstAttr;

        private UILabel labCurAttr;
        private UILabel labFirstAttr;
        private UILabel labNewAttr;
        private UISprite EquipPzk;
        private UISprite EquipBg;
        private UISprite spr_jiantou;

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }
        public override int panelID
        {
            get
            {
                // Comparing the enum with 0 means first mode, so first mode and the other modes
                // use different panel ids, and the rules window opened in Init shows the rules for
                // whichever id is active.
                return identifyViewType == 0 ? 127 : 176;
            }
        }
        /// <summary>
        /// 最后一次战斗力
        /// </summary>
        private List<uint> finalPowerListNeedClear = new List<uint>();
        /// <summary>
        /// 鉴定中状态  要求是按下去一次按钮，在0.6秒之内判定第二次后，可以继续发鉴定
        /// </summary>
        bool isIdentify = true;
        /// <summary>
        /// The type and id are stored before base.OpenView, so panelID and the open hooks read the
        /// new values; with no arguments the view opens in first mode with id 0, meaning auto-pick.
        /// </summary>
        public void OpenView(IdentifyViewType type = IdentifyViewType.first, uint id = 0)
        {
            identifyViewType = type;
            openId = id;
            base.OpenView();
        }
        /// <summary>
        /// Looks up child widgets by path. The autoBuy toggle and IdentifyMode.AutoBuyItem mirror
        /// each other, and the remove button stays hidden until selectEquip shows it.
        /// </summary>
        protected override void Init()
        {
            itemCount = FindInChild<UILabel>("left/item/num");
            itemIcon = FindInChild<UISprite>("left/item/icon");
            gold = FindInChild<UILabel>("left/gold/num");
            goldIcon = FindInChild<UISprite>("left/gold/icon");
            txtDesc = FindInChild<UILabel>("left/tip");
            autoBuy = FindInChild<UIToggle>("left/autoBuy");
            // The toggle starts from the value stored on the IdentifyMode singleton, so the choice
            // made in an earlier opening is shown again.
            autoBuy.value = Singleton<IdentifyMode>.Instance.AutoBuyItem;
            autoBuy.onStateChange = (bool b) =>
            {
                Singleton<IdentifyMode>.Instance.AutoBuyItem = b;
            };
            rm = FindInChild<Button>("left/rm");
            rm.onClick = onRemove;
            rm.SetActive(false);

            againObj = FindChild("left/advance");
            btnSave = FindInChild<Button>("left/advance/newAttr/btn_save");
            curAttr = FindChild("left/advance/curAttr");
            newAttr = FindChild("left/advance/newAttr");
            firstAttr = FindChild("left/identifyAttr");
            firstAttr.SetActive(false);
            labFirstAttr = FindInChild<UILabel>("left/identifyAttr/label");
            labCurAttr = FindInChild<UILabel>("left/advance/curAttr/label");
            labNewAttr = FindInChild<UILabel>("left/advance/newAttr/label");
            btnSave.onClick = SaveOnClick;

            btn = FindInChild<Button>("left/btn");
            btn.onClick = onIdentify;
            btnMulti = FindInChild<Button>("left/btnMulti");
            btnMulti.onClick = onIdentifyMulti;

            // AddMissingComponent reuses an existing ItemContainer on the slot object rather than
            // adding a second one.
            equip = FindChild("left/equip").AddMissingComponent<ItemContainer>().initContainer();
            EquipPzk = FindInChild<UISprite>("left/equip/pzk");
            EquipBg = FindInChild<UISprite>("left/equip/background");
            // Fixed sizes, 65 for the background and 62 for the frame sprite, so the frame sits
            // inside the background.
            EquipBg.SetDimensions(65, 65);
            EquipPzk.SetDimensions(62, 62);
            //规则
            FindInChild<Button>("btn_rules").onClick = (g) =>
            {
                RulesView.instance.ShowWindow(panelID,null);
            };
            spr_jiantou = FindInChild<UISprite>("left/advance/newAttr/title/spr_jiantou");
        }
        /// <summary>
        /// Must stay paired with CancelUpdateHandler; both subscribe DataUpdated to three modes and
        /// DataUpdatedWithParam to IdentifyMode only.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<RoleMode>.Instance.dataUpdated += DataUpdated;
            Singleton<GoodsMode>.Instance.dataUpdated += DataUpdated;
            Singleton<IdentifyMode>.Instance.dataUpdated += DataUpdated;
            Singleton<IdentifyMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
        }
        public override void CancelUpdateHandler()
        {
            Singleton<RoleMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<GoodsMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<IdentifyMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<IdentifyMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
            // Also drops any pending updateCallback, so it cannot fire after the handlers are
            // detached.
            updateCallback = null;
        }

        private void ShowFirstIdentifyInfo(PCustomDataType.PGoods curEquip)
        {
            labFirstAttr.text = GoodsConst.getEquipAttrStr(curEquip, true);
        }
        /// <summary>
        /// Only IdentifyMode code 24 is handled. param is unboxed as uint, so it must arrive as a
        /// boxed uint goods id. Anything is done only when that id matches the goods in the slot.
        /// </summary>
        private void DataUpdatedWithParam(object sender, int code, object param)
        {
            if (sender == Singleton<IdentifyMode>.Instance)
            {
                if (code == 24)
                {
                    // The first-appraisal panel is hidden before the id check, so a result for any
                    // goods hides it.
                    CloseFirstAttr();
                    if (equip.Id == (uint)param)
                    {
                        
                        // Re-sets the slot with its own goods and instance ids, then takes
                        // curEquip from the container's GoodsInfo, so the steps below read the
                        // container's copy.
                        equip.setGoods(equip.GoodsId, equip.Id, true);
                        curEquip = equip.GoodsInfo;
                        if (identifyViewType == IdentifyViewType.first)
                        {
                            ShowFirstIdentifyInfo(curEquip);
                            firstAttr.SetActive(true);
                          
                            PCustomDataType.PEquipPos pEquiPos = Singleton<RoleMode>.Instance.GetEquipPos(curEquip.equip[0].pos);
                            uint power = GoodsConst.CalcEquipFightPoint(curEquip, pEquiPos);
                            foreach (var item in Singleton<ConstellationMode>.Instance.PowerList)
                            {
                            }
                        }

                        // Only equipment enters the new-equipment tips path, and only when
                        // CheckEquipIdentify returns false and no tip is already being shown.
                        if (GoodsConst.IsEquip(equip.GoodsInfo.goodsId))
                        {
                            //如果是装备和飞剑
                            //请注意，这里有一个这个判断  要求是  当当前这个装备没有将鉴定之前的，才给加一个
                            if (Singleton<EquipPutOnMode>.Instance.CheckEquipIdentify(equip.GoodsInfo)== false)
                            {
                                if(Singleton<GoodsMode>.Instance.isShowEquipNewTips == false)
                                {
                                    // When EquipPutOnView has a game object, the goods is queued
                                    // only while that object is inactive; with no game object it
                                    // is queued as well. Each queue entry adds the id to
                                    // finalPowerListNeedClear and the goods to tipsEquipNewList.
                                    if (Singleton<EquipPutOnView>.Instance.gameObject != null)
                                    {
                                        if(Singleton<EquipPutOnView>.Instance.gameObject.activeSelf==false)
                                        {
                                            finalPowerListNeedClear.Add(equip.GoodsInfo.id);
                                            Singleton<EquipPutOnMode>.Instance.tipsEquipNewList.Add(equip.GoodsInfo);
                                        }
                                    }
                                    else
                                    {
                                        finalPowerListNeedClear.Add(equip.GoodsInfo.id);
                                        Singleton<EquipPutOnMode>.Instance.tipsEquipNewList.Add(equip.GoodsInfo);
                                    }                                        
                                }

                                
                            }
                        }

                        // The flag is set before the request, so later results are not queued
                        // while a tip is showing. A fight calculation is requested only if the
                        // first queued id has a nonzero repository. The queue is emptied either
                        // way. For example, one queued id with repository 0 sends nothing, empties
                        // the list and still leaves the flag true.
                        if (finalPowerListNeedClear.Count > 0 )
                        {
                            if (Singleton<GoodsMode>.Instance.isShowEquipNewTips == false)
                            {
                                Singleton<GoodsMode>.Instance.isShowEquipNewTips = true;
                                if (Singleton<GoodsMode>.Instance.GetReposById(finalPowerListNeedClear[0]) != 0)
                                {
                                    Singleton<GoodsControl>.Instance.RequestCalcFight(1, finalPowerListNeedClear);
                                }
                                finalPowerListNeedClear.Clear();
                            }
                        }

                        // The callback runs at most once per set and is cleared right after.
                        if (updateCallback != null)
                        {
                            updateCallback();
                            updateCallback = null;
                        }
                    }
                }
            }
        }
        private void CloseFirstAttr()
        {
            firstAttr.SetActive(false);
        }
        /// <summary>
        /// Dispatches on sender, then code. The two GoodsMode checks are separate ifs, and
        /// IdentifyMode codes 25 and 26 both rebuild the re-appraise panel.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            if (sender == Singleton<RoleMode>.Instance)
            {
                if (code == Singleton<RoleMode>.Instance.UPDATE_FORTUNE)
                {
                    updateGold();
                }
            }
            else if (sender == Singleton<GoodsMode>.Instance)
            {
                if (code == Singleton<GoodsMode>.Instance.UPDATE_GOODS)
                {
                    updateItemCount();
                }
                if (code == Singleton<GoodsMode>.Instance.UPDATE_FINALPOWER_BY_IDENTIFY)
                {
                    UpdataNexAttr();
                }
            }
            else if (sender == Singleton<IdentifyMode>.Instance)
            {
                if (code == 25)//保存
                {
                    SetAgainInfo();
                }
                if (code == 26)//返回
                {
                    SetAgainInfo();
                }
            }
        }
        /// <summary>
        /// The gold icon gets its ItemContainer on the first call only, showing goods 900003; later
        /// calls just update the count. The cost turns red when it exceeds MeVo gold. For example,
        /// a cost of 500 with 300 gold shows a red "500", and an empty slot shows "0" in the normal
        /// color.
        /// </summary>
        private void updateGold()
        {
            if (goldIcon.GetComponent<ItemContainer>() == null)
            {
                goldIcon.gameObject.AddComponent<ItemContainer>().initContainer();
                goldIcon.GetComponent<ItemContainer>().setGoods(900003, 0, true);
                goldIcon.GetComponent<ItemContainer>().updateGoodsSprite();
            }

            if (curEquip != null)
            {
                uint goldCost = Singleton<IdentifyMode>.Instance.GetGoldCost(curEquip, identifyViewType);
                if (goldCost <= MeVo.instance.gold)
                {
                    gold.color = ColorConst.Color1_color;
                }
                else
                {
                    gold.color = ColorConst.RED_COLOR;
                }
                gold.text = goldCost.ToString();
                if (goldIcon.GetComponent<ItemContainer>() != null)
                {
                    goldIcon.GetComponent<ItemContainer>().setItemCount(goldCost);
                }
            }
            else
            {
                gold.text = "0";
                gold.color = ColorConst.Color1_color;
                if (goldIcon.GetComponent<ItemContainer>() != null)
                    goldIcon.GetComponent<ItemContainer>().setItemCount(0);
            }
        }
        /// <summary>
        /// Shows "owned/cost" for costGoodsId. For example, 3 owned against a cost of 5 shows a red
        /// "3/5", and 5 owned shows it in white. The int count and uint cost are compared after
        /// both are widened to long.
        /// </summary>
        private void updateItemCount()
        {
            if (itemIcon.GetComponent<ItemContainer>() == null)
            {
                itemIcon.gameObject.AddComponent<ItemContainer>().initContainer();
                itemIcon.GetComponent<ItemContainer>().setGoods(costGoodsId, 0, true);
                itemIcon.GetComponent<ItemContainer>().updateGoodsSprite();
            }

            if (curEquip != null)
            {
                uint itemCost = Singleton<IdentifyMode>.Instance.GetItemCost(curEquip);
                int itemCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag(costGoodsId);
                this.itemCount.text = (itemCount + "/" + itemCost).ToString();
                if (itemCount >= itemCost)
                {
                    this.itemCount.color = ColorConst.WHITE_COLOR;
                }
                else
                {
                    this.itemCount.color = ColorConst.RED_COLOR;
                }
            }
            else
            {
                this.itemCount.text = "0/0";
                this.itemCount.color = ColorConst.WHITE_COLOR;
            }

            // The icon is set again on every call, so it follows costGoodsId after setUIByViewType
            // switches modes.
            if (itemIcon.GetComponent<ItemContainer>() != null)
            {
                itemIcon.GetComponent<ItemContainer>().setGoods(costGoodsId, 0, true);
                itemIcon.GetComponent<ItemContainer>().updateGoodsSprite();
            }
        }
        /// <summary>
        /// Opens the batch view for the slotted goods; does nothing with an empty slot.
        /// </summary>
        private void onIdentifyMulti(GameObject go)
        {
            if (curEquip == null)
                return;
            Singleton<MultiIdentifyView>.Instance.OpenView(curEquip.id, curEquip);
        }
        private void resetIdentifyCD()
        {
            // Clears pending reset timers, turns the button back on and allows another request.
            vp_Timer.CancelAll("resetIdentifyCD");
            btn.enabled = true;
            isIdentify = true;

        }
        /// <summary>
        /// Checks run in order: empty slot, first-mode goods already appraised, and gold for first
        /// or again mode, each of which stops the click. Then comes the throttle: a click while
        /// isIdentify is false never sends. Only a click with isIdentify true arms the 0.6 s timer
        /// and goes on to the per-mode item checks that send the request.
        /// </summary>
        private void onIdentify(GameObject go)
        {
            if (curEquip == null)
                return;
            // In first mode an already appraised piece only shows a message.
            if (IdentifyPGoods.IsIdentify(curEquip) && identifyViewType == IdentifyViewType.first)
            {
                MessageManager.Show(LanguageManager.GetWord("IdentifyView_100"));
                return;
            }

            if (identifyViewType == IdentifyViewType.first)
            {
                // The uint cost is cast to int for the gold check; the same check with the current
                // type follows for again mode, and other modes skip the gold check.
                if (GoodsConst.isGoldEnough((int)Singleton<IdentifyMode>.Instance.GetGoldCost(curEquip, IdentifyViewType.first)) == false)
                {
                    return;
                }
            }

            if (identifyViewType == IdentifyViewType.again)
            {
                if (GoodsConst.isGoldEnough((int)Singleton<IdentifyMode>.Instance.GetGoldCost(curEquip, identifyViewType)) == false)
                {
                    return;
                }
            }

            // Read once here and reused by every stock check below.
            int itemCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag(costGoodsId);
            uint itemCost = Singleton<IdentifyMode>.Instance.GetItemCost(curEquip);


            // A repeat click inside the 0.6 s window: it only re-checks stock, disables the button
            // and schedules another reset, then returns without sending.
            if (isIdentify == false)
            {
                //如果该按钮已经按过，在0.6秒之内再次判定的话，判断当前是否充足,如果不充足则弹出提示
                //没有按过的话，则直接弹出提示。
                if (Singleton<IdentifyMode>.Instance.AutoBuyItem == false)
                {
                    if (itemCost > itemCount)
                    {
                        Singleton<GoodsGuideToGetView>.Instance.OpenTheView(costGoodsId, true);
                        return;
                    }
                }
                // The button stays disabled until resetIdentifyCD re-enables it and restores
                // isIdentify.
                btn.enabled = false;
                vp_Timer.In(0.6f, resetIdentifyCD);
                if (IdentifyPGoods.IsIdentify(curEquip) && identifyViewType == IdentifyViewType.first)
                {
                    MessageManager.Show(LanguageManager.GetWord("IdentifyView_100"));
                }
                return;
            }



            // Reached only with isIdentify true, because the false case returned above. Without
            // auto-buy, a shortage opens the acquisition view here and stops.
            if (isIdentify == true)
            {
                if (Singleton<IdentifyMode>.Instance.AutoBuyItem == false)
                {
                    if (itemCost > itemCount)
                    {
                        Singleton<GoodsGuideToGetView>.Instance.OpenTheView(costGoodsId, true);
                        return;
                    }
                }
                // The button stays enabled; only the flag blocks a second send until the timer
                // fires.
                btn.enabled = true;
                isIdentify = false;
                vp_Timer.In(0.6f, resetIdentifyCD);
            }



            // In first mode without auto-buy, only the enough-stock path can reach here, because a
            // shortage already returned. With auto-buy and a shortage, AutoBuyTips decides between
            // the mall confirmation, whose callback sends, and sending at once. For example, a
            // cost of 2 with 1 owned, auto-buy on and tips off sends immediately.
            if (identifyViewType == IdentifyViewType.first)
            {
                if (Singleton<IdentifyMode>.Instance.AutoBuyItem == false)
                {
                    if (itemCost > itemCount)
                    {
                        Singleton<GoodsGuideToGetView>.Instance.OpenTheView(costGoodsId, true);
                    }
                    else
                    {
                        request();
                    }

                }
                else
                {
                    if (itemCost > itemCount)
                    {
                        if (Singleton<IdentifyMode>.Instance.AutoBuyTips)
                        {
                            Singleton<MallMode>.Instance.ShowAutoBuyView(costGoodsId, "Identify_Item", true, () => { request(); });
                        }
                        else
                        {
                            request();
                        }
                    }
                    else
                    {
                        request();
                    }
                }

            }
            else
            {
                // Other modes ignore auto-buy. Their toggle is hidden but may still be on, which
                // skips the earlier check, so a shortage is caught here and opens the acquisition
                // view.
                if (itemCost > itemCount)
                {
                    Singleton<GoodsGuideToGetView>.Instance.OpenTheView(costGoodsId, true);
                }
                else
                {
                    request();
                }
            }
        }

        /// <summary>
        /// Dereferences curEquip, so it relies on the save button being reachable only while goods
        /// is slotted; SetAgainInfo hides the new-attribute panel when the slot is empty. The panel
        /// is hidden at once, and IdentifyMode code 25 later rebuilds the display.
        /// </summary>
        private void SaveOnClick(GameObject go)
        {
            Singleton<WaitingView>.Instance.DelayOpenView(btnSave);

            Singleton<IdentifyControl>.Instance.AppraiseSave(GoodsConst.GetGoodsRepos(curEquip), curEquip.id, 1);

            SetNewAttrVisible(false);
        }

        private void request()
        {
            // Sends the repository and id of the slotted goods with the autoBuy toggle itself,
            // then shows the waiting view anchored on the button.
            Singleton<IdentifyControl>.Instance.Identify(GoodsConst.GetGoodsRepos(curEquip), curEquip.id, autoBuy, 1);
            Singleton<WaitingView>.Instance.DelayOpenView(btn);
        }
        /// <summary>
        /// clear() empties the slot, so the following SetAgainInfo finds curEquip null and hides
        /// the attribute panels in again mode.
        /// </summary>
        private void onRemove(GameObject go)
        {
            clear();
            Singleton<SimpleBagView>.Instance.ReLoad(false);
            SetAgainInfo();
            CloseFirstAttr();

        }
        /// <summary>
        /// Opens the bag at (-760, -45) with its state chosen by mode, passing selectEquip,
        /// showRule and selectOpenId as callbacks. The panel is then cleared and laid out for the
        /// mode, and selectOpenId runs last to preselect goods.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            SimpleBagState state = identifyViewType == IdentifyViewType.first ? SimpleBagState.Equip_Zhuangbei : SimpleBagState.Equip_ReIdentify;
            Singleton<SimpleBagView>.Instance.OpenView(gameObject.GetComponent<UIPanel>(), state, new Vector3(-760, -45, 0), selectEquip, showRule, false, selectOpenId);
            clear();
            setUIByViewType();
            selectOpenId();
        }
        /// <summary>
        /// Sets the button text, x position (-8 or -176), description, batch and auto-buy
        /// visibility and the cost item id for the mode. updateItemCount runs last so the count
        /// uses the new id.
        /// </summary>
        private void setUIByViewType()
        {
            Vector3 vec = btn.transform.localPosition;
            if (identifyViewType == IdentifyViewType.first)
            {
                btn.label.text = LanguageManager.GetWord("IdentifyView_300");
                vec.x = -8;
                txtDesc.text = LanguageManager.GetWord("IdentifyView_400");
                btnMulti.SetActive(false);

                autoBuy.SetActive(true);
                againObj.SetActive(false);				
                costGoodsId = 100019;//追光草id

            }
            else
            {
                btn.label.text = LanguageManager.GetWord("IdentifyView_600");
                vec.x = -176;
                txtDesc.text = LanguageManager.GetWord("IdentifyView_700");
                btnMulti.SetActive(true);
                autoBuy.SetActive(false);
                againObj.SetActive(true);
                costGoodsId = 100020;//天才草id

                // Re-appraise data is requested only while IdentifyMode has none yet, with the
                // waiting view shown meanwhile.
                if (Singleton<IdentifyMode>.Instance.NewAppraiseAttrs == null)
                {
                    Singleton<WaitingView>.Instance.OpenView();
                    Singleton<IdentifyControl>.Instance.AppraiseInfo();
                }
            }
            btn.transform.localPosition = vec;
            updateItemCount();
        }

        /// <summary>
        /// Acts only in again mode. It shows the current attributes and hides titles and labels,
        /// and, when NewAppraiseAttrs has an entry for the slotted id, shows the new-attribute
        /// panel. The title hidden here is shown again by UpdataNexAttr when DataUpdated receives
        /// UPDATE_FINALPOWER_BY_IDENTIFY.
        /// </summary>
        private void SetAgainInfo()
        {
            
            if (identifyViewType == IdentifyViewType.again)
            {
                //再次鉴定，只处理“再次鉴定”界面，“首次鉴定”不会调用该函数
                if (curEquip != null)
                {
                    curAttr.SetActive(true);//显示当前属性信息
                 
                    labCurAttr.text = GoodsConst.getEquipAttrStr(curEquip, true);                    
                    PCustomDataType.PEquipPos pEquiPos = Singleton<RoleMode>.Instance.GetEquipPos(curEquip.equip[0].pos);
                    uint power = GoodsConst.CalcEquipFightPoint(curEquip, pEquiPos);

                    NGUITools.FindInChild<UILabel>(curAttr, "title").text = LanguageManager.GetWord("IdentifyView_1000");
                    NGUITools.SetActive(NGUITools.FindInChild<UILabel>(curAttr, "title"), false);

                    UILabel newLabel = NGUITools.FindInChild<UILabel>(newAttr, "newLabel");
                    UILabel curLabel = NGUITools.FindInChild<UILabel>(curAttr, "curLabel");

                    NGUITools.SetActive(newLabel, false);
                    NGUITools.SetActive(curLabel, false);

                    PCustomDataType.PGoods pequip = Singleton<RoleMode>.Instance.getEquipByPos(curEquip.pos, MeVo.instance.EquipSet);

                    NGUITools.SetActive(NGUITools.FindInChild<UILabel>(newAttr, "title"), false);
                   
                    //判断新鉴定出来的属性信息
                    if (Singleton<IdentifyMode>.Instance.NewAppraiseAttrs != null)
                    {
                        if (Singleton<IdentifyMode>.Instance.NewAppraiseAttrs.ContainsKey(curEquip.id))
                        {
                            //显示新鉴定属性信息
                            SetNewAttrVisible(true);

                            PCustomDataType.PEquipPos pEquiPos2 = Singleton<RoleMode>.Instance.GetEquipPos(curEquip.equip[0].pos);
                            uint power2 = GoodsConst.CalcEquipFightPoint(curEquip, pEquiPos2, Singleton<IdentifyMode>.Instance.NewAppraiseAttrs[curEquip.id][0].list);
                            // Only the first entry stored for this id is displayed.
                            labNewAttr.text = GoodsConst.getEquipAttrStr(Singleton<IdentifyMode>.Instance.NewAppraiseAttrs[curEquip.id][0].list, true);

                            //注意，再次鉴定也需要 显示鉴定属性改变值
                            PCustomDataType.PGoods goods = Singleton<RoleMode>.Instance.getEquipByPos(curEquip.pos, MeVo.instance.EquipSet);
                            if (goods != null)
                            {
                                // The fight calculation is requested only when the slotted goods
                                // is the one worn at its position and no such request is flagged
                                // yet; the flag is set first.
                                if (goods.id == curEquip.id && Singleton<GoodsMode>.Instance.isShowEquipIdentify == false)
                                {
                                    Singleton<GoodsMode>.Instance.isShowEquipIdentify = true;
                                    Singleton<GoodsControl>.Instance.RequestCalcFight31(2, 2, curEquip.id);
                                }
                            }

                                
                            


                            NGUITools.SetActive(NGUITools.FindInChild<UILabel>(newAttr, "title"), false);
                        }
                        else
                        {
                            NGUITools.SetActive(NGUITools.FindInChild<UILabel>(newAttr, "title"), false);
                            //隐藏新属性信息
                            SetNewAttrVisible(false);
                        }
                    }
                }
                else
                {
                    // An empty slot clears the text and hides both attribute panels.
                    labCurAttr.text = string.Empty;
                    //当前没有装备，隐藏新旧鉴定属性信息
                    SetNewAttrVisible(false);
                    curAttr.SetActive(false);
                }
            }
        }
        //跟新战斗类对比的属性与颜色
        private void UpdataNexAttr()
        {
            // Shows the difference between powerlist[0] and the player's FightPoint in the
            // new-attribute title, using the first color tag when higher and the second otherwise.
            // For example, 1200 against 1000 shows "200" with the "updown" arrow, and equal values
            // show "0" in the second color with the arrow hidden.
            NGUITools.SetActive(NGUITools.FindInChild<UILabel>(newAttr, "title"),true);

            bool isAbove = Singleton<GoodsMode>.Instance.powerlist[0] > MeVo.instance.FightPoint;
            NGUITools.FindInChild<UILabel>(newAttr, "title").text = string.Format(isAbove ? "[4958c5]{0}[-]" : "[ee0001]{0}[-]", (int)(Singleton<GoodsMode>.Instance.powerlist[0] - MeVo.instance.FightPoint));

            if (Singleton<GoodsMode>.Instance.powerlist[0] == MeVo.instance.FightPoint)
            {
                NGUITools.SetActive(spr_jiantou, false);
            }
            else if (Singleton<GoodsMode>.Instance.powerlist[0] > MeVo.instance.FightPoint)
            {
                NGUITools.SetActive(spr_jiantou, true);
                spr_jiantou.spriteName = "updown";
                // Both arrow sprites are rotated 180 degrees.
                spr_jiantou.transform.localRotation = Quaternion.Euler(0, 0, 180);//因为向上的箭头需求的方向是相反的
            }
            else
            {
                NGUITools.SetActive(spr_jiantou, true);
                spr_jiantou.spriteName = "updown1";
                spr_jiantou.transform.localRotation = Quaternion.Euler(0, 0, 180);
            }
        }

        /// <summary>
        /// y is fixed at -238 and the main button keeps the mode's x from setUIByViewType. Only the
        /// batch button moves: to x -10 when the panel shows and to 140 when it hides.
        /// </summary>
        private void SetNewAttrVisible(bool show)
        {
            newAttr.SetActive(show);
            int x = identifyViewType == IdentifyViewType.first ? -8 : -176;
            if (show)
            {
                btnMulti.transform.localPosition = new Vector3(-10, -238, 0);
                btn.transform.localPosition = new Vector3(x, -238, 0);
            }
            else
            {
                btnMulti.transform.localPosition = new Vector3(140, -238, 0);
                btn.transform.localPosition = new Vector3(x, -238, 0);
            }
        }

        /// <summary>
        /// 手动换飞剑 飞剑系统剪枝
        /// </summary>
        public void SelectAnotherOne()
        {
            // Remembers the slotted goods, empties the slot and picks again: from BagEquipList in
            // first mode and from EquipList in again mode. It keeps the same goods if it is still
            // listed, otherwise takes the first entry. A null BagEquipList returns early in either
            // mode, and an empty list leaves the slot empty.
            CloseFirstAttr();
            PCustomDataType.PGoods selected = curEquip;
            onRemove(null);
            List<PCustomDataType.PGoods> goods = Singleton<SimpleBagView>.Instance.BagEquipList;
            if (ReferenceEquals(goods, null))
                return;

            if (identifyViewType == IdentifyViewType.first)
            {
                if (goods.Count <= 0)
                    return;
                if (selected != null && goods.Exists(o => o.id == selected.id))
                {
                    openId = selected.id;
                }
                else
                {
                    openId = goods[0].id;
                }
                foreach (var equip in goods)
                {
                    if (equip.id == openId)
                    {
                        selectEquip(equip);
                        break;
                    }
                }
            }
            if (identifyViewType == IdentifyViewType.again)
            {
                List<PCustomDataType.PGoods> bagGoods = Singleton<SimpleBagView>.Instance.EquipList;
                if (bagGoods.Count <= 0)
                    return;
                if (selected != null && bagGoods.Exists(o => o.id == selected.id))
                {
                    openId = selected.id;
                }
                else
                {
                    openId = bagGoods[0].id;
                }
                foreach (var equip in bagGoods)
                {
                    if (equip.id == openId)
                    {
                        selectEquip(equip);
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// A nonzero openId is searched in EquipList, BagEquipList and ConstellationEquipList in
        /// that order, and the first match is selected; no match leaves the slot empty. With openId
        /// 0, first mode takes the head of BagEquipList and again mode the head of EquipList,
        /// storing its id. For example, BagEquipList [A, B] in first mode selects A and sets openId
        /// to A's id.
        /// </summary>
        public void selectOpenId()
        {
            if (openId != 0)
            {
                List<PCustomDataType.PGoods> goods = Singleton<SimpleBagView>.Instance.EquipList;
                if (goods != null && goods.Count > 0)
                {
                    foreach (var equip in goods)
                    {
                        if (equip.id == openId)
                        {
                            selectEquip(equip);
                            return;
                        }
                    }
                }

                List<PCustomDataType.PGoods> bagGoods = Singleton<SimpleBagView>.Instance.BagEquipList;
                if (bagGoods != null && bagGoods.Count > 0)
                {
                    foreach (var equip in bagGoods)
                    {
                        if (equip.id == openId)
                        {
                            selectEquip(equip);
                            return;
                        }
                    }
                }

                List<PCustomDataType.PGoods> zjEquip = Singleton<SimpleBagView>.Instance.ConstellationEquipList;
                if (zjEquip != null && zjEquip.Count > 0)
                {
                    foreach (var equip in zjEquip)
                    {
                        if (equip.id == openId)
                        {
                            selectEquip(equip);
                            return;
                        }
                    }
                }
            }
            else
            {

                List<PCustomDataType.PGoods> goods = Singleton<SimpleBagView>.Instance.BagEquipList;
                // A null BagEquipList stops here even in again mode, which reads EquipList.
                if (ReferenceEquals(goods, null))
                    return;
                if (openId == 0 && identifyViewType == IdentifyViewType.first)
                {
                    if (goods.Count > 0)
                    {
                        openId = goods[0].id;
                    }
                    foreach (var equip in goods)
                    {
                        if (equip.id == openId)
                        {
                            selectEquip(equip);
                            break;
                        }
                    }

                }

                if (openId == 0 && identifyViewType == IdentifyViewType.again)
                {
                    List<PCustomDataType.PGoods> bagGoods = Singleton<SimpleBagView>.Instance.EquipList;
                    if (bagGoods.Count > 0)
                    {
                        openId = bagGoods[0].id;
                    }
                    foreach (var equip in bagGoods)
                    {
                        if (equip.id == openId)
                        {
                            selectEquip(equip);
                            break;
                        }
                    }
                }
            }
        }
        protected override void HandleBeforeCloseView()
        {
            // Hides the first-appraisal panel and closes the bag opened in HandleAfterOpenView.
            CloseFirstAttr();
            Singleton<SimpleBagView>.Instance.CloseView();
        }
        /// <summary>
        /// Resets the click throttle, so a pending 0.6 s window does not carry over to new goods.
        /// The bag is reloaded before RemoveItem, so the removal applies to the reloaded list, and
        /// the cost labels and re-appraise panel then follow the new curEquip.
        /// </summary>
        private void selectEquip(PCustomDataType.PGoods pGoods)
        {
            CloseFirstAttr();
            isIdentify = true;
            Singleton<SimpleBagView>.Instance.ReLoad(false);
            curEquip = pGoods;
            rm.SetActive(true);
            equip.setGoods(pGoods.goodsId, pGoods.id, true);
            equip.updateGoodsSprite();
            updateItemCount();
            updateGold();
            Singleton<SimpleBagView>.Instance.RemoveItem(pGoods, false);
            SetAgainInfo();

            
        }
        /// <summary>
        /// Empties the slot and refreshes both cost labels to zero; unlike the public Clear, it
        /// leaves openId untouched.
        /// </summary>
        private void clear()
        {
            equip.Clear();
            curEquip = null;
            rm.SetActive(false);
            updateItemCount();
            updateGold();
            Singleton<SimpleBagView>.Instance.ReLoad(false);
        }

        public override void Clear()
        {
            // Only resets openId, so the next open auto-picks unless OpenView passes an id.
            openId = 0;
        }
        /// <summary>
        /// Bag filter: the goods must be equipment. First mode also requires it to be unappraised
        /// and appraisable, and again mode requires it to be appraised and re-appraisable. Every
        /// mode finally requires SysEquipVo type 1.
        /// </summary>
        private bool showRule(PCustomDataType.PGoods goods)
        {

            if (!GoodsConst.IsEquip(goods.goodsId))
            {
                return false;
            }

            if (identifyViewType == IdentifyViewType.first)
            {
                if (IdentifyPGoods.IsIdentify(goods) || !IdentifyPGoods.CanIdentify(goods))
                {
                    return false;
                }
            }

            if (identifyViewType == IdentifyViewType.again)
            {
                if (!IdentifyPGoods.IsIdentify(goods) || !IdentifyPGoods.CanIdentifyMore(goods))
                {
                    return false;
                }
            }
            SysEquipVo equipVo = BaseDataMgr.instance.GetDataById<SysEquipVo>(goods.goodsId);
            if (equipVo.type == 1)
            {
                return true;
            }
            return false;
        }
    }
}
