/*
 * Drives the wing training panel. Three growth attributes are drawn as bars against the caps in
 * the current level's SysWingGrowVo row. Train clicks send single or tenfold requests through
 * WingControl.request3, after checking gold and the feather item listed in the row's goods field.
 * Results come back through DataUpdated, which redraws the bars and signed deltas via
 * showWingDetails and the cost line via updateItemCount. When every attribute reaches its cap and
 * a next-level row exists, showWingDetails asks for advancement through request4. In auto mode
 * each redraw schedules the next train or advance on a 0.5 s vp_Timer, and isShowOver blocks a new
 * train until a redraw has run.
 */
using Assets.Scripts.com.game.module.Role.Goods;
using com.game;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.Mall;
using com.game.module.Role;
using com.game.module.test;
using com.game.module.SystemData;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.utils;
using com.game.vo;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using Com.Game.Module.Waiting;
using Proto;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using com.game.Public;

namespace Assets.Scripts.com.game.module.Alchemy.Wing
{
    internal class WingAdvancedView : BaseView<WingAdvancedView>
    {
        #region Static Fields
        #endregion

        #region Fields
        private Button btn_train;
        private Button btn_save;
        private Button btn_up;
        private Button btn_autoTrain;
        private Button btn_stop;
        public UIToggle ckbAutoBuyItem;
        private UISprite featherIcon;
        private UILabel txtFeatherName;
        private UILabel txtMoneyCount;
        private UILabel curWingLv;
        private UILabel[] lbl_addArray;
        private UISlider[] sliderArray;
        private UILabel[] lbl_numArray;
        private UILabel PowerLabel;
        /// <summary>
        /// Set when a training result holds deltas that a save update has not yet cleared; the
        /// save-prompt path reads it.
        /// </summary>
        private bool isNeedTrainSave;
        /// <summary>
        /// True while at least one attribute is below its cap at the current level; rebuilt on
        /// every showWingDetails, it gates Train and decides between training and advancing.
        /// </summary>
        private bool isTrain;
        /// <summary>
        /// Raised by the save update (UPDATE_CODE_8) and polled by the checkTrainOrSave coroutine
        /// to know when it may continue training.
        /// </summary>
        private bool isTrainSave;
        /// <summary>
        /// Busy gate for Train: cleared when a request starts and set again at the end of
        /// showWingDetails, so a second train cannot be sent before the view has redrawn.
        /// </summary>
        private bool isShowOver;
        /// <summary>
        /// Auto-training flag; while set, each showWingDetails schedules the next step, and every
        /// failure path in Train clears it to end the loop.
        /// </summary>
        private bool isAuto;
        /// <summary>
        /// Timestamp of the last accepted advance request, used by onBtnUpClick to drop repeats
        /// that come within two timestamp units.
        /// </summary>
        public int NowTime;
        #endregion

        #region Constructors
        public WingAdvancedView()
        {
            // Three slots match the three child nodes train/0..2 and the three attribute cases in
            // showWingDetails.
            this.lbl_addArray = new UILabel[3];
            this.sliderArray = new UISlider[3];
            this.lbl_numArray = new UILabel[3];

            // Starting true lets the first Train pass both gates before any redraw has computed
            // the caps.
            this.isTrain = true;
            this.isShowOver = true;
        }
        #endregion

        #region Events
        #endregion

        #region Static Methods
        #endregion

        #region Instance Methods
        /// <summary>
        /// Resolves the widget references that showWingDetails and updateItemCount later read.
        /// </summary>
        protected override void Init()
        {
            this.PowerLabel = this.FindInChild<UILabel>("train/currentPower");
            this.btn_train = this.FindInChild<Button>("train/btn_train");
            this.btn_autoTrain = this.FindInChild<Button>("train/btn_Autotrain");
            this.btn_stop = this.FindInChild<Button>("train/btn_Stop");
            // The node named btn_train10 serves as the save button; showWingDetails hides it and
            // rebinds its click to onBtnTrainClick, where it counts as a tenfold train.
            this.btn_save = this.FindInChild<Button>("train/btn_train10");
            this.btn_up = this.FindInChild<Button>("train/btn_up");
            this.curWingLv = this.FindInChild<UILabel>("train/title/hh");
            this.ckbAutoBuyItem = this.FindInChild<UIToggle>("train/ckb_danxuan_gou");
            this.featherIcon = this.FindInChild<UISprite>("train/consume/needitem/itemIcon");
            this.txtFeatherName = this.FindInChild<UILabel>("train/consume/needitem/itemName");
            this.txtMoneyCount = this.FindInChild<UILabel>("train/consume/needgold/value");

            // Both train buttons share one handler, which tells them apart by the clicked
            // GameObject.
            this.btn_autoTrain.onClick = this.onBtnTrainClick;
            this.btn_train.onClick = this.onBtnTrainClick;
            // The advance button starts hidden; advancing is triggered from showWingDetails once
            // all attributes are capped.
            this.btn_up.SetActive(false);
            this.btn_up.onClick = this.onBtnUpClick;
            this.btn_stop.onClick = this.onBtnStop;
            this.ckbAutoBuyItem.value = false;

            GameObject _go = null;
            for (int i = 0; i < 3; i++)
            {
                // Each node train/i holds a slider with a value label hh under it, plus an add
                // label for the last training delta.
                _go = FindChild("train/" + i);
                UISlider uislider = _go.FindInChild<UISlider>("slider");
                UILabel label = uislider.gameObject.FindInChild<UILabel>("hh");
                this.lbl_addArray[i] = _go.FindInChild<UILabel>("add");
                this.sliderArray[i] = uislider;
                this.lbl_numArray[i] = label;
            }
            this.InitLanguage();
        }

        private void InitLanguage()
        {
            btn_train.label.text = LanguageManager.GetWord("WingAdvancedView_100"); //培养
            btn_up.label.text = LanguageManager.GetWord("WingAdvancedView_300"); //进阶
        }

        protected override void HandleAfterOpenView()
        {
            // On open, asks the wing view to show the currently selected wing at the star level
            // WingMode reports for it.
            Singleton<WingView>.Instance.ChangeWing(Singleton<WingView>.Instance.curSeclectGoodsId, Singleton<WingMode>.Instance.GetWingStar(Singleton<WingView>.Instance.curSeclectGoodsId));
        }

        protected override void HandleBeforeCloseView()
        {
            // Closing stops the save coroutine and both pending auto timers and clears isAuto, so
            // no request fires for a closed view; the timer names must match the method names
            // passed to vp_Timer.In.
            CoroutineManager.StopCoroutine("checkTrainOrSave");
            this.isAuto = false;
            vp_Timer.CancelAll("AutoTrainEventByWingAdvancedView");
            vp_Timer.CancelAll("AutoUpEventByWingAdvancedView");
        }

        public override void RegisterUpdateHandler()
        {
            // These subscriptions must stay paired with the removals in CancelUpdateHandler, since
            // all three point at the same DataUpdated.
            Singleton<WingMode>.Instance.dataUpdated += this.DataUpdated;
            Singleton<RoleMode>.Instance.dataUpdated += this.DataUpdated;
            Singleton<GoodsMode>.Instance.dataUpdated += this.DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<WingMode>.Instance.dataUpdated -= this.DataUpdated;
            Singleton<RoleMode>.Instance.dataUpdated -= this.DataUpdated;
            Singleton<GoodsMode>.Instance.dataUpdated -= this.DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            // Dispatch by both sender and code: UPDATE_CODE_2 is a plain redraw, UPDATE_CODE_3
            // carries a training result in list_TrainValue, UPDATE_CODE_8 marks that result as
            // saved, and goods or fortune changes only refresh the cost line.
            if (sender == Singleton<WingMode>.Instance && code == Singleton<WingMode>.Instance.UPDATE_CODE_2)
            {
                showWingDetails();
            }
            else if (sender == Singleton<WingMode>.Instance && code == Singleton<WingMode>.Instance.UPDATE_CODE_3)
            {
                if (Singleton<WingMode>.Instance.list_TrainValue.Count > 0)
                {
                    isNeedTrainSave = true;
                }
                // The deltas are written here from list_TrainValue, then showWingDetails without
                // an argument rewrites them from wingInfo.growDelta.
                updateAddValue(Singleton<WingMode>.Instance.list_TrainValue);
                showWingDetails();
            }
            else if (sender == Singleton<WingMode>.Instance && code == Singleton<WingMode>.Instance.UPDATE_CODE_8)
            {
                // A saved result no longer needs saving; isTrainSave releases a waiting
                // checkTrainOrSave loop.
                isNeedTrainSave = false;
                isTrainSave = true;
                showWingDetails(Singleton<WingMode>.Instance.list_TrainValue);
            } 
            else if (sender == Singleton<GoodsMode>.Instance && code == Singleton<GoodsMode>.Instance.UPDATE_GOODS)
            {
                updateItemCount();
            }
            else if (sender == Singleton<RoleMode>.Instance && code == Singleton<RoleMode>.Instance.UPDATE_FORTUNE)
            {
                updateItemCount();
            }
        }

        /// <summary>
        /// With no argument the deltas come from wingInfo.growDelta. Each bar shows growAdd against
        /// its level cap; e.g. growAdd 30 with att_max 120 shows 30/120 and a slider value of 0.25.
        /// </summary>
        public void showWingDetails(List<PCustomDataType.PKeyValue> list_TrainValue = null)
        {
            WingInfoMsg_51_2 info = Singleton<WingMode>.Instance.wingInfo;
            if (list_TrainValue == null)
                list_TrainValue = info.growDelta;
            this.PowerLabel.text = LanguageManager.GetWord("WingAdvancedView_1500") + GoodsConst.CalcFightPoint(Singleton<WingMode>.Instance.GetWingAttr(), false);

            SysWingGrowVo wing = BaseDataMgr.instance.GetDataById<SysWingGrowVo>(info.level);
            this.curWingLv.text = info.level.ToString();
            // isTrain is rebuilt from scratch: it ends true only if some attribute is still below
            // its cap.
            this.isTrain = false;
            for (int i = 0; i < info.growAdd.Count; i++)
            {
                switch (i)
                {
                    case 0:
                        this.lbl_numArray[i].text = string.Format("{0}/{1}", info.growAdd[i], wing.att_max);
                        this.sliderArray[i].value = info.growAdd[i] / (wing.att_max * 1.0f);
                        if(info.growAdd[i] < wing.att_max)
                        {
                            this.isTrain = true;
                        }
                        break;

                    case 1:
                        this.lbl_numArray[i].text = string.Format("{0}/{1}", info.growAdd[i], wing.def_p);
                        this.sliderArray[i].value = info.growAdd[i] / (wing.def_p * 1.0f);
                        if (info.growAdd[i] < wing.def_p)
                        {
                            this.isTrain = true;
                        }
                        break;

                    case 2:
                        this.lbl_numArray[i].text = string.Format("{0}/{1}", info.growAdd[i], wing.def_m);
                        this.sliderArray[i].value = info.growAdd[i] / (wing.def_m * 1.0f);
                        if (info.growAdd[i] < wing.def_m)
                        {
                            this.isTrain = true;
                        }
                        break;
                }

                // A non-empty delta list is read at the same index i as growAdd, so it needs at
                // least as many entries; key 0 is a gain shown with + in one color tag, any other
                // key a loss shown with - in another.
                if (list_TrainValue.Count > 0)
                {
                    this.isNeedTrainSave = true;
                    string _str = list_TrainValue[i].key == 0 ? "+" : "-";
                    this.lbl_addArray[i].text = string.Format(list_TrainValue[i].key == 0 ? "[1aba00]{0}[-]" : "[ee0001]{0}[-]", _str + list_TrainValue[i].val.ToString());
                }
                else
                {
                    this.isNeedTrainSave = false;
                    this.lbl_addArray[i].text = string.Empty;
                }
            }

            // Outside auto mode, a fully capped wing with a next-level row is advanced at once;
            // the throttle in onBtnUpClick keeps repeated redraws from resending the request.
            if(!this.isTrain && BaseDataMgr.instance.GetDataById<SysWingGrowVo>(info.level + 1)!=null && !isAuto)
            {
                this.onBtnUpClick(null);
            }

            // No row for level + 1 means the top level, so auto mode ends here.
            if (BaseDataMgr.instance.GetDataById<SysWingGrowVo>(info.level + 1) == null)
            {
                this.isAuto = false;
            }

            this.btn_save.SetActive(false);
            btn_train.isEnabled = this.btn_up.gameObject.activeSelf;
            btn_train.isEnabled = this.btn_train.gameObject.activeSelf;
            // btn_save was hidden just above, so it ends disabled.
            btn_save.isEnabled = this.btn_save.gameObject.activeSelf;

            // Both timers are cancelled before scheduling so only one next step is pending; the
            // step is an advance when capped with a next level, otherwise a tenfold train.
            if (isAuto)
            {
                if (!this.isTrain && BaseDataMgr.instance.GetDataById<SysWingGrowVo>(info.level + 1) != null)
                {
                    btn_train.isEnabled = false;
                    this.btn_autoTrain.FindInChild<UILabel>("label").text = LanguageManager.GetWord("WingAdvancedView_1600");
                    this.btn_save.SetActive(false);
                    this.btn_stop.SetActive(false);
                    vp_Timer.CancelAll("AutoTrainEventByWingAdvancedView");
                    vp_Timer.CancelAll("AutoUpEventByWingAdvancedView");
                    vp_Timer.In(0.5f, AutoUpEventByWingAdvancedView);
                }
                else
                {
                    btn_train.isEnabled = false;
                    this.btn_autoTrain.FindInChild<UILabel>("label").text = LanguageManager.GetWord("WingAdvancedView_1700");
                    this.btn_save.SetActive(false);
                    this.btn_stop.SetActive(false);
                    vp_Timer.CancelAll("AutoTrainEventByWingAdvancedView");
                    vp_Timer.CancelAll("AutoUpEventByWingAdvancedView");
                    vp_Timer.In(0.5f, AutoTrainEventByWingAdvancedView);
                }
            }
            else
            {
                btn_train.isEnabled = true;
                this.btn_autoTrain.SetActive(true);
                this.btn_autoTrain.FindInChild<UILabel>("label").text = LanguageManager.GetWord("WingAdvancedView_1800");
                this.btn_save.SetActive(false);
                this.btn_stop.SetActive(false);
            }
            btn_save.label.text = LanguageManager.GetWord("WingAdvancedView_1100"); //保存
            this.btn_save.onClick = this.onBtnTrainClick;

            // Reopens the busy gate for Train; apart from the constructor, this is the only place
            // that sets it.
            this.isShowOver = true;
            this.updateItemCount();
        }

        private void AutoTrainEventByWingAdvancedView()
        {
            // Auto steps pass isContinue so that a feather shortage ends the loop without opening
            // the item guide.
            this.Train(10, true);
        }

        private void AutoUpEventByWingAdvancedView()
        {
            // Advance request for the auto loop; it goes straight to WingControl and does not pass
            // through the throttle in onBtnUpClick.
            Singleton<WingControl>.Instance.request4();
        }

        private void updateAddValue(List<PCustomDataType.PKeyValue> list_TrainValue)
        {
            string _str = string.Empty;
            // Labels beyond the list's length are cleared, so a shorter or empty result leaves no
            // stale deltas.
            for (int i = 0; i < this.lbl_addArray.Length; i++)
            {
                if (i < list_TrainValue.Count)
                {
                    _str = list_TrainValue[i].key == 0 ? "+" : "-";
                    this.lbl_addArray[i].text = string.Format(list_TrainValue[i].key == 0 ? "[1aba00]{0}[-]" : "[ee0001]{0}[-]", _str + list_TrainValue[i].val.ToString());
                }
                else
                {
                    this.lbl_addArray[i].text = string.Empty;
                }
            }
        }

        private void updateSliderValue()
        {
            for (int i = 0; i < this.sliderArray.Length; i++)
            {
                this.sliderArray[i].value = 1f;
            }
        }

        /// <summary>
        /// The goods field is parsed into the item id at [0] and the per-train quantity at [1]; the
        /// gold cost and the owned/needed feather count switch to a warning color when short.
        /// </summary>
        private void updateItemCount()
        {
            WingInfoMsg_51_2 info = Singleton<WingMode>.Instance.wingInfo;
            SysWingGrowVo wing = BaseDataMgr.instance.GetDataById<SysWingGrowVo>(info.level);

            int[] need_item = StringUtils.GetStringToInt(wing.goods);
            SysItemVo item = BaseDataMgr.instance.GetDataById<SysItemVo>(need_item[0]);
            int count = Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)item.id);
            // 羽毛数量看是否够用
            this.txtMoneyCount.text = string.Format(wing.gold <= MeVo.instance.gold ? "[FFFFFF]{0}[-]" : "[ee0001]{0}[-]", wing.gold.ToString());
            if (count >= need_item[1])
            {
                this.txtFeatherName.text = string.Format("[5e4641]{0}[-]", string.Format("{0}/{1}", count, need_item[1]));
            }
            else
            {
                this.txtFeatherName.text = ColorConst.RedText(string.Format("{0}/{1}", count, need_item[1]));
            }
            this.featherIcon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            this.featherIcon.spriteName = item.icon.ToString();
        }

        //升阶成功提示
        public void showLvUp(int oldLv, int newLv)
        {
            // Only a real rise from a non-negative level shows the message and the scale tween;
            // e.g. 3 to 4 plays it, while 4 to 4 or -1 to 2 do not.
            if (oldLv < 0 || newLv - oldLv < 1)
            {
                return;
            }
            MessageManager.Show(LanguageManager.GetWord("WingAdvancedView_400"));
            // The level label must carry a TweenScale; it is rewound before playing so each
            // level-up replays from the start.
            TweenScale ts = this.curWingLv.transform.GetComponent<TweenScale>();
            ts.ResetToBeginning();
            ts.PlayForward();
        }

        /// <summary>
        /// 批量培养 
        /// </summary>
        /// <param name="count">1次或者10次</param>
        private void Train(byte count, bool isContinue = false)
        {
            // A fully capped wing ends auto mode before the busy gate is checked, while a busy
            // view returns without touching isAuto.
            if (!this.isTrain)
            {
                this.isAuto = false;
                return;
            }
            if (!this.isShowOver)
                return;
            this.isShowOver = false;
            WingInfoMsg_51_2 info = Singleton<WingMode>.Instance.wingInfo;
            SysWingGrowVo wing = BaseDataMgr.instance.GetDataById<SysWingGrowVo>(info.level);
            int[] need_item = StringUtils.GetStringToInt(wing.goods);
            uint need_itemId = (uint)need_item[0];

            SysItemVo item = BaseDataMgr.instance.GetDataById<SysItemVo>(need_itemId);
            int count1 = Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)item.id);
            // Not enough gold for even one train ends auto mode and redraws, which also reopens
            // the busy gate.
            if (!GoodsConst.isGoldEnough(wing.gold))
            {
                this.isAuto = false;
                showWingDetails();
                return;
            }
            // Tenfold drops to one when gold covers fewer; e.g. cost 500 with 3000 gold makes 10
            // trains cost 5000, so count becomes 1.
            if (MeVo.instance.gold < wing.gold * count) 
                count = 1;

            // Fewer feathers than one train needs: with auto-buy checked the purchase dialog
            // decides, sending the request on confirm or ending auto mode on cancel; without it, a
            // manual click opens the item guide.
            if (count1 < need_item[1])
            {
                if (this.ckbAutoBuyItem.value)
                {
                    PCustomDataType.PLimitGoods limitGoods = Singleton<MallMode>.Instance.GetPLimitgoods(1, need_itemId);
                    bool isBindgold = limitGoods.moneyType == PCustomDataType.EnumMoneyType.BIND_GOLD ? true : false;
                    Singleton<MallMode>.Instance.ShowAutoBuyView(need_itemId, "WingAdvanced" + need_itemId, isBindgold,
                    delegate ()
                    {
                        this.requestTrain(count);
                    }, delegate ()
                    {
                        this.isAuto = false;
                        this.showWingDetails();
                    });
                }
                else
                {
                    if (!isContinue)
                    {
                        Singleton<GoodsGuideToGetView>.Instance.OpenTheView(need_itemId, true);
                    }
                    this.isAuto = false;
                    this.showWingDetails();
                }
            }
            else if (count1 < need_item[1] * count)
            {
                // Enough for one train but not for count: with auto-buy the dialog covers the gap,
                // otherwise one train is sent; e.g. 2 per train and 5 owned make 10 trains need
                // 20, so count becomes 1.
                if (this.ckbAutoBuyItem.value)
                {
                    PCustomDataType.PLimitGoods limitGoods = Singleton<MallMode>.Instance.GetPLimitgoods(1, need_itemId);
                    bool isBindgold = limitGoods.moneyType == PCustomDataType.EnumMoneyType.BIND_GOLD ? true : false;
                    Singleton<MallMode>.Instance.ShowAutoBuyView(need_itemId, "WingAdvanced" + need_itemId, isBindgold, delegate ()
                    {
                        this.requestTrain(count);
                    }, delegate ()
                    {
                        this.isAuto = false;
                        this.showWingDetails();
                    });
                }
                else
                {
                    if (count1 < need_item[1] * count)
                    {
                        count = 1;
                    }
                    this.requestTrain(count);
                }
            }
            else
            {
                this.requestTrain(count);
            }
        }

        private void requestTrain(byte count)
        {
            // Only single trains get the delayed waiting overlay on btn_train, which also guards
            // against a double click; request3 carries the auto-buy choice and the count.
            if (count == 1)
                Singleton<WaitingView>.Instance.DelayOpenView(btn_train);//漂浮层与避免双击

            Singleton<WingControl>.Instance.request3(this.ckbAutoBuyItem.value, count);
        }

        private void onBtnStop(GameObject go)
        {
            // With isAuto cleared, the redraw that follows schedules no further step.
            this.isAuto = false;
            vp_Timer.CancelAll("AutoTrainEventByWingAdvancedView");
            this.showWingDetails();
        }

        private void onBtnTrainClick(GameObject go)
        {
            // While auto mode runs, any button bound here acts as stop instead of training.
            if (this.isAuto)
            {
                this.isAuto = false;
                vp_Timer.CancelAll("AutoTrainEventByWingAdvancedView");
                this.showWingDetails();
                return;
            }
            // btn_train gives one train; every other bound button, the save button included, gives
            // ten, and the auto button also starts auto mode.
            byte _t = go == this.btn_train.gameObject ? (byte)1 : (byte)10;
            if (go == this.btn_autoTrain.gameObject)
            {
                _t = 10;
                this.isAuto = true;
            }
            this.Train(_t);
        }

        /// <summary>
        /// If every pending delta is a gain, it clears the labels and waits each frame for
        /// isTrainSave, then trains again while some attribute is below cap; otherwise it asks for
        /// confirmation and trains on accept. It exits early once the view is closed or gone.
        /// </summary>
        private IEnumerator checkTrainOrSave(byte times)
        {
            if (this.IsPositive()) // 全部都是上升的情况存在自动保存
            {
                this.isTrainSave = false;
                this.savePropertry();
            }
            else
            {
                ConfirmMgr.Instance.ShowCommonAlert2(LanguageManager.GetWord("WingAdvancedView_1300"), string.Empty, delegate ()
                {
                    this.Train(times);
                });
                yield break;
            }
            while (true)
            {
                if (this.isTrainSave)
                {
                    if (this.isTrain)
                    {
                        this.Train(times);
                    }
                    break;
                }
                if (!this.IsOpened || this.gameObject == null) // 对象不存在，直接跳出循环，不再执行其后逻辑
                {
                    yield break;
                }
                yield return null;
            }
        }

        private void onBtnSaveClick(GameObject go)
        {
            // Acts only when unsaved deltas exist; a net loss per isSave asks for confirmation
            // before clearing the labels.
            if (this.isNeedTrainSave)
            {
                if (!this.isSave())
                {
                    ConfirmMgr.Instance.ShowCommonAlert2(LanguageManager.GetWord("WingAdvancedView_1400"), string.Empty, this.savePropertry);
                    return;
                }
                this.savePropertry();
            }
        }

        /// <summary>
        /// 升阶 onBtnUpClick
        /// </summary>
        private void onBtnUpClick(GameObject go)
        {
            // Accepts a request only when more than two timestamp units have passed since the last
            // one; e.g. last at 100, a call at 102 is dropped and one at 103 goes through. NowTime
            // starts at 0, so the first call passes.
            if (ServerTime.Instance.Timestamp - this.NowTime > 2)
                this.NowTime = ServerTime.Instance.Timestamp;
            else
                return;
            Singleton<WingControl>.Instance.request4();
        }

        /// <summary>
        /// Sums gains minus losses; e.g. +5, -3, +0 gives 2 and returns true. An empty list also
        /// returns true.
        /// </summary>
        private bool isSave()
        {
            List<PCustomDataType.PKeyValue> list_TrainValue = Singleton<WingMode>.Instance.list_TrainValue;
            int _t = 0;
            for (int i = 0; i < list_TrainValue.Count; i++)
            {
                if (list_TrainValue[i].key == 0)
                {
                    _t += (int)list_TrainValue[i].val;
                }
                else
                {
                    _t -= (int)list_TrainValue[i].val;
                }
            }
            return _t >= 0;
        }

        /// <summary>
        /// True when no entry has a positive key, that is no loss; an empty list counts as
        /// positive.
        /// </summary>
        private bool IsPositive()
        {
            List<PCustomDataType.PKeyValue> list_TrainValue = Singleton<WingMode>.Instance.list_TrainValue;
            for (int i = 0; i < list_TrainValue.Count; i++)
            {
                if (list_TrainValue[i].key > 0)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Only clears the delta labels; it sends nothing and leaves isNeedTrainSave as it was.
        /// </summary>
        private void savePropertry()
        {
            for (int i = 0; i < this.lbl_addArray.Length; i++)
            {
                this.lbl_addArray[i].text = string.Empty;
            }
        }
        #endregion

        #region Properties
        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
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
    }
}
