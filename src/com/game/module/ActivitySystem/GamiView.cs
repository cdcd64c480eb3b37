/*
 * Shows the player's current Gami: its level, experience bar, attributes, fight power,
 * activity-point cost and 3D model. The player can step through the other entries in
 * GamiMode.GamiIDList, train once, train at double cost, start a repeating auto-train, choose
 * which entry follows them, and see two tabs of activity tasks filtered by open state. State lives
 * in the GamiMode singleton and requests go out through GamiControl (request5 trains, request6
 * sets the follower). GamiMode raises dataUpdated with a code, and DataUpdated sends each code to
 * the matching refresh. Auto-training loops: OnTrainClick sends a request, the reply arrives as
 * UPDATE_GAMI_TRAIN, and ShowGamiInfo schedules GamiViewDelayTrain 0.2 s later, which trains again
 * until points run short or the loop is stopped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.com.game.consts;
using com.game.consts;
using com.game.data;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.manager;
using com.game.module.effect;
using com.game.module.test;
using com.game.module.TeamDungeon;
using com.game.vo;
using Com.Game.Module.Manager;
using com.elrinia.bases.display;
using com.elrinia.bases.display.character;
using PCustomDataType;
using Proto;
using UnityEngine;

namespace Com.Game.Module.ActivitySystem
{
    /// <summary>
    /// Panel view built on BaseView; widgets are bound once in Init and refreshed from GamiMode
    /// data after each open and each update event.
    /// </summary>
    public class GamiView : BaseView<GamiView>
    {
        public GamiView()
        {
        }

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
                return 305;
            }
        }

        /// <summary>
        /// Finds every widget by child path and wires the click handlers. Both auto-train buttons
        /// share OnAutoTrainClick, which tells them apart by the GameObject it receives. The three
        /// tab toggles share OnStateChange, which tells them apart through UIToggle.current.
        /// </summary>
        protected override void Init()
        {
            this.Model = this.FindChild("GamiModel");

            this.btn_Next = this.FindInChild<Button>("btn_Next");
            this.btn_Next.onClick = this.OnNextClick;
            this.btn_Last = this.FindInChild<Button>("btn_Last");
            this.btn_Last.onClick = this.OnLastClick;
            this.btn_AutoTrain = this.FindInChild<Button>("btn_AutoTrain");
            this.btn_AutoTrain.onClick = this.OnAutoTrainClick;
            this.btn_AutoTrainDouble = this.FindInChild<Button>("btn_AutoTrainDouble");
            this.btn_AutoTrainDouble.onClick = this.OnAutoTrainClick;
            this.btn_Train = this.FindInChild<Button>("btn_Train");
            this.btn_Train.onClick = this.OnTrainClick;
            this.hhhd_Train = this.btn_Train.gameObject.FindInChild<UISprite>("hhhd");
            this.hhhd_AutoTrain = this.btn_AutoTrain.gameObject.FindInChild<UISprite>("hhhd");

            this.btn_StopAutoTrain = this.FindInChild<Button>("btn_StopAutoTrain");
            this.btn_StopAutoTrain.onClick = this.StopAutoTrain;
            // The stop button stays hidden until StarAutoTrain shows it on the first auto-train
            // reply.
            this.btn_StopAutoTrain.SetActive(false);
            this.btn_DoubleTrain = this.FindInChild<Button>("btn_DoubleTrain");
            this.btn_DoubleTrain.onClick = this.OnDoubleClick;
            this.lbl_DoubleCost = this.FindInChild<UILabel>("btn_DoubleTrain/cost");
            this.lbl_DoubleCostAuto = this.FindInChild<UILabel>("btn_AutoTrainDouble/cost");
            this.Power = this.FindInChild<UILabel>("power");

            this.AutoFollow = this.FindInChild<Button>("AutoFollow");
            this.AutoFollow.onClick = delegate(GameObject e)
            {
                this.FollowMaster();
            };
            this.Name = this.FindInChild<UILabel>("GamiName");
            this.GetGamilvl = this.FindInChild<UILabel>("GamiGetLevel");
            this.GetGamilvl.SetActive(false);
            this.CostLabel = this.FindInChild<UILabel>("CostLabel");
            this.CostIcon = this.FindInChild<UISprite>("CostLabel/icon");
            this.NextAttr1 = this.FindInChild<UILabel>("NextAttr/Attr1");
            this.NextAttr2 = this.FindInChild<UILabel>("NextAttr/Attr2");
            this.ScrollView = this.FindInChild<UIScrollView>("ScrollView");
            this.grid = this.FindInChild<UIGrid>("ScrollView/Grid");
            // Child "0" of the grid is only a template that InitItemList clones, so it is hidden
            // and never counted as a list item.
            this.template = this.grid.FindChild("0");
            this.template.SetActive(false);
            this.arrow = this.FindChild("ScrollView/Arrow");
            this.arrow.SetActive(false);

            this.ckb_All = this.FindInChild<UIToggle>("function/ckb_All");
            this.hhhd_All = this.ckb_All.gameObject.FindInChild<UISprite>("hhhd");
            this.hhhd_All.SetActive(false);
            this.ckb_GamePlay = this.FindInChild<UIToggle>("function/ckb_GamePlay");
            this.hhhd_GamePlay = this.ckb_GamePlay.gameObject.FindInChild<UISprite>("hhhd");
            this.hhhd_GamePlay.SetActive(false);
            this.ckb_Develop = this.FindInChild<UIToggle>("function/ckb_Develop");
            this.hhhd_Develop = this.ckb_Develop.gameObject.FindInChild<UISprite>("hhhd");
            this.hhhd_Develop.SetActive(false);
            this.ckb_All.onStateChange = this.ckb_Develop.onStateChange = this.ckb_GamePlay.onStateChange = this.OnStateChange;
            this.NowLevel = this.FindInChild<UILabel>("NowLevel");
            this.NextLevel = this.FindInChild<UILabel>("NextLevel");
            this.Slider = this.FindInChild<UISlider>("slider");
            this.sli_value = this.Slider.gameObject.FindInChild<UILabel>("value");
            this.DoubleTrain = this.FindInChild<UIToggle>("DoubleTrain");
            // Double training starts off each time Init runs; DoubleTogChange mirrors later
            // changes into GamiMode.isInDouble.
            this.DoubleTrain.value = false;
            this.DoubleTrain.onStateChange = this.DoubleTogChange;
            this.MessagePool = this.FindChild("MessagePool");
            // Template for the floating result text; ChangeMessage clones it into MessagePool once
            // per training reply.
            this.MessageItem = this.FindChild("MessagePool/0").AddMissingComponent<FightAwakeMessageView>();
        }

        /// <summary>
        /// Stores the arguments for GamiViewDelaySelect, which reads them once and then resets
        /// them. A type of 102 opens the develop tab and any other value opens the gameplay tab.
        /// </summary>
        public void OpenView(int type, bool showArrow)
        {
            this.showArrow = showArrow;
            this.subType = type;
            this.OpenView();
        }

        /// <summary>
        /// Runs every frame, so the red-dot sprites on the two task tabs always match GamiMode's
        /// reward flags.
        /// </summary>
        public override void Update()
        {
            base.Update();
            this.hhhd_GamePlay.SetActive(Singleton<GamiMode>.Instance.HaveActivityReward);
            this.hhhd_Develop.SetActive(Singleton<GamiMode>.Instance.HaveCultureReward);
        }

        /// <summary>
        /// The order matters here. The entry list is loaded before GetPosInList and ShowNorLbtn
        /// read it. StopAutoTrain clears the auto flag before ShowGamiInfo runs, so opening the
        /// panel never schedules a training step.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            this.CostIcon.atlas = Singleton<ItemManager>.Instance.GetAtlasFromeIconId(900028u);
            this.CostIcon.spriteName = "900028";
            this.all = Singleton<GamiMode>.Instance.GamiIDList;
            this.StopAutoTrain(null);
            this.ShowGamiInfo(Singleton<GamiMode>.Instance.GamiLvl);
            this.ShowNorLbtn(this.GetPosInList(Singleton<GamiMode>.Instance.GamiLvl));
            SysShiShenVo dataById = BaseDataMgr.instance.GetDataById<SysShiShenVo>(Singleton<GamiMode>.Instance.GamiLvl);
            this.CreatGamiModel(dataById.display);
            // Drops any delayed select left over from an earlier open, so only one tab selection
            // runs after this open.
            vp_Timer.CancelAll("GamiViewDelaySelect");
            vp_Timer.In(0.1f, new vp_Timer.Callback(this.GamiViewDelaySelect), null);
        }

        /// <summary>
        /// If the target toggle is off, setting it to true raises OnStateChange, which fills the
        /// list. If it is already on, no change event fires, so the list is refreshed directly. For
        /// example, with subType 102 and the develop tab already checked, ShowcActivityInfo is
        /// called here.
        /// </summary>
        private void GamiViewDelaySelect()
        {
            if (this.subType == 102)
            {
                if (!this.ckb_Develop.value)
                {
                    this.ckb_Develop.value = true;
                }
                else
                {
                    this.ShowcActivityInfo();
                }
            }
            else
            {
                if (!this.ckb_GamePlay.value)
                {
                    this.ckb_GamePlay.value = true;
                }
                else
                {
                    this.ShowdActivityInfo();
                }
            }

            // Shows the arrow once for this open, then resets both request fields. Later tab
            // switches then hide the arrow, and a plain OpenView() falls back to the gameplay tab.
            this.arrow.SetActive(this.showArrow);
            this.showArrow = false;
            this.subType = 0;
        }

        /// <summary>
        /// Clears the auto flag so a pending GamiViewDelayTrain does not send a request. It also
        /// refreshes the red tips and the main-view button, and destroys the model instance so the
        /// next open builds a fresh one.
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            Singleton<GamiMode>.Instance.isAutoTrain = false;
            Singleton<GamiMode>.Instance.SetRedTips();
            Singleton<GamiMode>.Instance.DataUpdate(GamiMode.CHECK_STRONGBTN_INMAINVIEW);

            if (this.effectObj != null)
            {
                GameObject.Destroy(this.effectObj);
                this.effectObj = null;
            }
        }

        /// <summary>
        /// Subscribes to GamiMode events; CancelUpdateHandler removes the same handler.
        /// </summary>
        override public void RegisterUpdateHandler()
        {
            Singleton<GamiMode>.Instance.dataUpdated+= DataUpdated;
        }

        override public void CancelUpdateHandler()
        {
            Singleton<GamiMode>.Instance.dataUpdated -= DataUpdated;
        }

        /// <summary>
        /// Events from any sender other than the GamiMode singleton are ignored; each known code
        /// triggers one refresh.
        /// </summary>
        override public void DataUpdated(object sender, int code)
        {
            if (sender == Singleton<GamiMode>.Instance)
            {
                if (code == GamiMode.UPDATE_DEVOLOP)
                {
                    this.ShowcActivityInfo();
                }
                else if (code == GamiMode.UPDATE_ACTIVITY)
                {
                    this.ShowdActivityInfo();
                }
                else if (code == GamiMode.UPDATE_GAMI_INFO)
                {
                    this.ShowGamiInfo(Singleton<GamiMode>.Instance.GamiLvl);
                    this.ShowNorLbtn(this.GetPosInList(Singleton<GamiMode>.Instance.GamiLvl));
                }
                else if (code == GamiMode.UPDATE_GAMI_TRAIN)
                {
                    // The model is rebuilt only when the display id for the new level differs from
                    // the one on screen. If the player was browsing another entry, this also
                    // brings the model back to the current one.
                    this.UpdateTrainInfo(Singleton<GamiMode>.Instance.TrainInfo);
                    SysShiShenVo dataById = BaseDataMgr.instance.GetDataById<SysShiShenVo>(Singleton<GamiMode>.Instance.GamiLvl);
                    if (this.ShowID != dataById.display)
                    {
                        this.CreatGamiModel(dataById.display);
                    }
                }
                else if (code == GamiMode.UPDATE_GAMI_FOLLOW)
                {
                    // Relabels the follow button for the entry currently on display after the
                    // server changes the follower.
                    this.SetButton(this.ShowID);
                }
                else if (code == GamiMode.ON_GAMI_TRAIN_FAIL)
                {
                    // A failed training reply ends any auto-train loop and restores the manual
                    // buttons.
                    this.StopAutoTrain(null);
                }
                else if (code == GamiMode.UPDATE_GAMI_POINT)
                {
                    this.ShowGamiInfo(Singleton<GamiMode>.Instance.GamiLvl);
                }
            }
        }

        private void DoubleTogChange(bool state)
        {
            Singleton<GamiMode>.Instance.isInDouble = state;
        }

        /// <summary>
        /// Looks up the record for GamiMode's current level and returns the index of its display id
        /// in the entry list. The last match wins, and the result is 0 when there is no record or
        /// no match. For example, with a list of [a, b, c] and a display of b, the result is 1. The
        /// index is also stored in NowPos.
        /// </summary>
        private int GetPosInList(uint lvl)
        {
            SysShiShenVo dataById = BaseDataMgr.instance.GetDataById<SysShiShenVo>(Singleton<GamiMode>.Instance.GamiLvl);
            if (dataById == null)
            {
                return 0;
            }

            int temp = 0;
            for (int i = 0; i < this.all.Count; i++)
            {
                if (dataById.display == this.all[i])
                {
                    temp = i;
                }
            }

            this.NowPos = temp;
            return temp;
        }

        /// <summary>
        /// The Last button is hidden at index 0 and the Next button at the final index, so a
        /// one-entry list hides both.
        /// </summary>
        private void ShowNorLbtn(int pos)
        {
            this.NowPos = pos;
            if (pos == 0)
            {
                this.btn_Last.SetActive(false);
            }
            else
            {
                this.btn_Last.SetActive(true);
            }

            if (pos == this.all.Count - 1)
            {
                this.btn_Next.SetActive(false);
            }
            else
            {
                this.btn_Next.SetActive(true);
            }
        }

        /// <summary>
        /// Applies a training reply. The rate and base exp drive the floating message, and the info
        /// panel uses the level carried in the message. The buttons switch to the auto state only
        /// if the server marked the train as auto and the local flag is still set. ShowGamiInfo
        /// runs first and may clear that flag when points run out, which keeps the manual buttons
        /// in place.
        /// </summary>
        private void UpdateTrainInfo(GamiTrainMsg_117_5 msg)
        {
            this.rate = msg.rate;
            this.exp = msg.baseExp;
            this.ChangeMessage(this.rate, this.exp, msg.isDouble);
            this.ShowGamiInfo(msg.lvl);
            if (msg.isAuto && Singleton<GamiMode>.Instance.isAutoTrain)
            {
                this.StarAutoTrain();
            }
        }

        /// <summary>
        /// Nothing is spawned while the panel is closed. Each reply gets its own cloned message,
        /// styled by the reply's rate.
        /// </summary>
        public void ChangeMessage(byte rate, uint exp, bool isDouble)
        {
            if (this.IsOpened)
            {
                GameObject go = NGUITools.AddChild(this.MessagePool, this.MessageItem.gameObject);
                string message = this.SetMessage(rate, exp, isDouble);
                go.GetComponent<FightAwakeMessageView>().SetInfo(message);
                go.GetComponent<FightAwakeMessageView>().SetInfoType(rate);
                go.SetActive(true);
            }
        }

        /// <summary>
        /// The gain shown is exp × rate, doubled when isDouble is set. For example, rate 3, exp 10
        /// and double give 60, and rate 1 without double gives 10. Rate 1 uses its own word keys
        /// without a multiplier.
        /// </summary>
        private string SetMessage(byte rate, uint exp, bool isDouble)
        {
            if (rate == 1)
            {
                if (isDouble)
                {
                    return LanguageManager.GetWord("GamiView_100") + exp * 2 + LanguageManager.GetWord("GamiView_200");
                }

                return LanguageManager.GetWord("GamiView_300") + exp + LanguageManager.GetWord("GamiView_400");
            }
            else
            {
                if (isDouble)
                {
                    return LanguageManager.GetWord("GamiView_500") + rate + LanguageManager.GetWord("GamiView_600") + exp * rate * 2 +
                      LanguageManager.GetWord("GamiView_700");
                }

                return LanguageManager.GetWord("GamiView_800") + rate + LanguageManager.GetWord("GamiView_900") + exp * rate +
                  LanguageManager.GetWord("GamiView_1000");
            }
        }

        /// <summary>
        /// Fills the panel for level lvl. Level 120 is the cap: below it the bar shows
        /// current/needed exp and the next level, and at 120 it shows a fixed word and hides the
        /// next-level label. The cost label compares accumulated activity points with the level's
        /// active cost. During auto-training, it either stops the loop with a message when points
        /// fall short, or queues the next train.
        /// </summary>
        private void ShowGamiInfo(uint lvl)
        {
            // The unlock-level label is only for browsed entries, so viewing the current level
            // hides it.
            this.GetGamilvl.SetActive(false);
            SysShiShenVo Idvo = BaseDataMgr.instance.GetDataById<SysShiShenVo>(lvl);
            // NowID becomes the default id for SetButton and the reference that ShowOtherGamiInfo
            // compares browsed entries against.
            this.NowID = Idvo.display;
            this.SetAttr(lvl);
            this.lbl_DoubleCostAuto.text = Idvo.diam.ToString();
            this.Power.text = this.SetGamiFightPower(Idvo).ToString();
            this.Name.text = Idvo.name;
            if (Idvo == null)
            {
                return;
            }

            this.NowLevel.text = LanguageManager.GetWord("GamiView_1100") + lvl;
            if (lvl < 120)
            {
                this.sli_value.text = Singleton<GamiMode>.Instance.GamiExp + "/" + Idvo.exp.ToString();
                this.NextLevel.text = LanguageManager.GetWord("GamiView_1200") + (lvl + 1).ToString();
            }
            else if (lvl == 120)
            {
                this.sli_value.text = LanguageManager.GetWord("GamiView_1300");
                this.NextLevel.SetActive(false);
            }

            this.AutoFollow.SetActive(true);
            this.SetButton();
            // The bar fraction is current exp over the level's required exp; for example, 30 out
            // of 120 gives 0.25.
            this.Slider.value = Singleton<GamiMode>.Instance.GamiExp / (float)Idvo.exp;

            this.CostLabel.text = (Singleton<GamiMode>.Instance.AllActivityPoint + " / ") + Idvo.active;
            // Any queued train is cancelled first, because ShowGamiInfo can run several times per
            // reply (point and train updates). Without this, more than one request could be
            // queued.
            vp_Timer.CancelAll("GamiViewDelayTrain");
            if (Singleton<GamiMode>.Instance.isAutoTrain)
            {
                if (Singleton<GamiMode>.Instance.AllActivityPoint < Idvo.active)
                {
                    Singleton<GamiMode>.Instance.isAutoTrain = false;
                    MessageManager.Show(LanguageManager.GetWord("GamiView_1400"), MessageManager.ShowType.NORMAL);
                    this.StopAutoTrain(null);
                    return;
                }
                vp_Timer.In(0.2f, new vp_Timer.Callback(this.GamiViewDelayTrain), null);
            }
        }

        /// <summary>
        /// Checks again that the panel is open and auto-training is still on, because either can
        /// change during the 0.2 s delay.
        /// </summary>
        private void GamiViewDelayTrain()
        {
            if (!this.IsOpened)
            {
                return;
            }

            if (Singleton<GamiMode>.Instance.isAutoTrain)
            {
                this.OnTrainClick(null);
            }
        }

        /// <summary>
        /// An id of 0 means the current NowID. The label shows word 1500 when the entry is already
        /// the follower and word 1600 otherwise, matching the toggle in FollowMaster.
        /// </summary>
        private void SetButton(uint id = 0)
        {
            if (id == 0)
            {
                id = this.NowID;
            }

            bool showLeave = id == Singleton<GamiMode>.Instance.NowFollowId;
            if (showLeave)
            {
                this.AutoFollow.label.text = LanguageManager.GetWord("GamiView_1500");
            }
            else
            {
                this.AutoFollow.label.text = LanguageManager.GetWord("GamiView_1600");
            }
        }

        /// <summary>
        /// ShowNorLbtn runs before ShowOtherGamiInfo so the latter can hide Next again. Browsing
        /// forward therefore stops at the first entry that is not in disList.
        /// </summary>
        private void ShowOtherGami(int pos)
        {
            this.ShowNorLbtn(pos);
            this.CreatGamiModel(this.all[pos]);
            this.ShowOtherGamiInfo(this.all[pos], pos);
            this.SetButton(this.all[pos]);
        }

        /// <summary>
        /// GetGamiOpenlvl gives the record that holds the entry's unlock level. The first entry
        /// uses word 1700 and the others use word 1800 plus that level. Entries outside disList
        /// hide the Next and follow buttons. The unlock label appears only when the browsed id
        /// differs from NowID.
        /// </summary>
        private void ShowOtherGamiInfo(uint id, int pos)
        {
            SysShiShenVo dataBase = Singleton<GamiMode>.Instance.GetGamiOpenlvl(id);
            if (dataBase == null)
            {
                return;
            }
            if (pos == 0)
            {
                this.GetGamilvl.text = LanguageManager.GetWord("GamiView_1700");
            }
            else
            {
                this.GetGamilvl.text = LanguageManager.GetWord("GamiView_1800") + dataBase.lvl.ToString();
            }
            if (!Singleton<GamiMode>.Instance.disList.Contains(id))
            {
                this.btn_Next.SetActive(false);

                this.AutoFollow.SetActive(false);
            }
            else
            {
                this.btn_Next.SetActive(true);

                this.AutoFollow.SetActive(true);
            }
            if (id != this.NowID)
                NGUITools.SetActive(this.GetGamilvl, true);
            else
                NGUITools.SetActive(this.GetGamilvl, false);
            this.Name.text = dataBase.name;
        }

        /// <summary>
        /// Converts the level's attr rows, each [propertyId, value], into a property map and scores
        /// it for the player's AttType. The map is reused and cleared on each call. Rows must have
        /// distinct property ids, because Dictionary.Add throws on a repeated key.
        /// </summary>
        private uint SetGamiFightPower(SysShiShenVo info)
        {
            if (info == null)
            {
                return 0;
            }

            this.GamiCount.Clear();
            uint[][] arr = info.attr;
            for (int i = 0; i < arr.Length; i++)
            {
                this.GamiCount.Add((PropertyConst)(int)arr[i][0], (int)arr[i][1]);
            }

            return GoodsConst.CalcFightPoint(this.GamiCount, MeVo.instance.AttType);
        }

        /// <summary>
        /// Destroys the current model, records ShowID, and asks EffectMgr for the UI effect named
        /// by the id. The two callbacks differ only in scale: ids in D_GamiIDList are placed at
        /// 200×140×200, all others at 120.
        /// </summary>
        private void CreatGamiModel(uint gamiId)
        {
            string id = gamiId.ToString();
            if (this.effectObj != null)
            {
                GameObject.Destroy(this.effectObj);
                this.effectObj = null;
            }

            this.ShowID = gamiId;
            if (D_GamiIDList.Contains(this.ShowID))
            {
                EffectMgr.Instance.CreateUIEffect(id, Vector3.zero, null, false, this.EffectCreateCallBack2);
            }
            else
            {
                EffectMgr.Instance.CreateUIEffect(id, Vector3.zero, null, false, this.EffectCreateCallBack);
            }
        }

        /// <summary>
        /// Any effectObj that is already set is destroyed again here, so if two creations complete
        /// one after another only the latest stays attached.
        /// </summary>
        private void EffectCreateCallBack2(GameObject go)
        {
            if (this.effectObj != null)
            {
                GameObject.Destroy(this.effectObj);
                this.effectObj = null;
            }
            this.effectObj = go;

            // Puts the whole instance on the TopUI layer, then parents it to Model so the offset,
            // the 320° tilt about Vector3.left and the scale are relative to the model anchor.
            NGUITools.SetLayer(this.effectObj, LayerMask.NameToLayer("TopUI"));
            go.transform.parent = this.Model.transform;
            go.transform.localPosition = new Vector3(50, -80, 50);
            go.transform.localRotation = Quaternion.AngleAxis(320, Vector3.left);
            go.transform.localScale = new Vector3(200, 140, 200);
            go.SetActive(true);
        }

        /// <summary>
        /// Same placement as EffectCreateCallBack2 but with a uniform scale of 120.
        /// </summary>
        private void EffectCreateCallBack(GameObject go)
        {
            if (this.effectObj != null)
            {
                GameObject.Destroy(this.effectObj);
                this.effectObj = null;
            }

            this.effectObj = go;

            NGUITools.SetLayer(this.effectObj, LayerMask.NameToLayer("TopUI"));
            go.transform.parent = this.Model.transform;
            go.transform.localPosition = new Vector3(50, -80, 50);
            go.transform.localRotation = Quaternion.AngleAxis(320, Vector3.left);
            go.transform.localScale = new Vector3(120, 120, 120);
            go.SetActive(true);
        }

        /// <summary>
        /// Builds the attribute text. Rows 0 and 1 go to NextAttr1 and the remaining rows to
        /// NextAttr2, using NGUI [rrggbb]…[-] colour tags. At level 0 it shows level 1 values as "0
        /// + value". At the cap of 120 it shows only current values.
        /// </summary>
        private void SetAttr(uint lvl)
        {
            if (lvl == 0)
            {
                SysShiShenVo nextvo = BaseDataMgr.instance.GetDataById<SysShiShenVo>(1);
                uint[][] attrnext = nextvo.attr;
                string attr1 = string.Empty;
                string attr2 = string.Empty;

                for (int j = 0; j < attrnext.Length; j++)
                {
                    if (j < 2)
                    {
                        attr1 = attr1 + "[8b7560]" + VoUtils.GetRoleAttr((int)attrnext[j][0]) + " :[-][5e4641] 0 [-][5769ec]+ " + attrnext[j][1].ToString()
                          + "[-]\n";
                    }
                    else
                    {
                        attr2 = attr2 + "[8b7560]" + VoUtils.GetRoleAttr((int)attrnext[j][0]) + " :[-][5e4641] 0 [-][5769ec]+ " + attrnext[j][1].ToString()
                          + "[-]\n";
                    }
                }

                this.NextAttr1.text = attr1;
                this.NextAttr2.text = attr2;
            }
            else if (lvl > 0 && lvl != 120)
            {
                // Current and next level rows are paired by index, so both records need the same
                // attribute order and length. For example, current 100 and next 130 display "100
                // +30"; the difference is computed in uint.
                SysShiShenVo nowvo = BaseDataMgr.instance.GetDataById<SysShiShenVo>(lvl);
                uint[][] attrnow = nowvo.attr;
                SysShiShenVo nextvo = BaseDataMgr.instance.GetDataById<SysShiShenVo>(lvl + 1);
                uint[][] attrnext = nextvo.attr;
                string attr1 = string.Empty;
                string attr2 = string.Empty;

                for (int j = 0; j < attrnext.Length; j++)
                {
                    if (j < 2)
                    {
                        attr1 = attr1 + "[8b7560]" + VoUtils.GetRoleAttr((int)attrnow[j][0]) + " :[-][5e4641] " + attrnow[j][1].ToString() + " [-][5769ec]+"
                          + (attrnext[j][1] - attrnow[j][1]).ToString() + "[-]\n";
                    }
                    else
                    {
                        attr2 = attr2 + "[8b7560]" + VoUtils.GetRoleAttr((int)attrnow[j][0]) + " :[-][5e4641] " + attrnow[j][1].ToString() + " [-][5769ec]+"
                          + (attrnext[j][1] - attrnow[j][1]).ToString() + "[-]\n";
                    }
                }

                this.NextAttr1.text = attr1;
                this.NextAttr2.text = attr2;
            }
            else if (lvl == 120)
            {
                SysShiShenVo nowvo = BaseDataMgr.instance.GetDataById<SysShiShenVo>(lvl);
                uint[][] attrnow = nowvo.attr;
                string attr1 = string.Empty;
                string attr2 = string.Empty;
                for (int j = 0; j < attrnow.Length; j++)
                {
                    if (j < 2)
                    {
                        attr1 = attr1 + "[8b7560]" + VoUtils.GetRoleAttr((int)attrnow[j][0]) + " :[-][5e4641] " + attrnow[j][1].ToString() + "[-]\n";
                    }
                    else
                    {
                        attr2 = attr2 + "[8b7560]" + VoUtils.GetRoleAttr((int)attrnow[j][0]) + " :[-][5e4641] " + attrnow[j][1].ToString() + "[-]\n";
                    }
                }

                this.NextAttr1.text = attr1;
                this.NextAttr2.text = attr2;
            }
        }

        /// <summary>
        /// Keeps only the develop tasks whose SysCultivateActivity guide_id passes the open check.
        /// FindAll returns a new list, so GamiMode.info is left as it is.
        /// </summary>
        private List<PLiveness> FilterCultureOpenList(List<PLiveness> list)
        {
            List<PLiveness> armyList = list.FindAll(o =>
            {
                SysCultivateActivity data = BaseDataMgr.instance.GetDataById<SysCultivateActivity>(o.id);
                return OpenLevelLimitManager.CheckOpenState((int)data.guide_id, false);
            });
            return armyList;
        }

        /// <summary>
        /// Runs only while the develop tab is selected. The item pool is shared with the gameplay
        /// tab, so items beyond this list's count are hidden rather than removed. Each shown item
        /// is reinitialised with type 2 before its data is set.
        /// </summary>
        private void ShowcActivityInfo()
        {
            if (!this.ckb_Develop.value)
            {
                return;
            }

            List<PLiveness> list = Singleton<GamiMode>.Instance.info;
            list = this.FilterCultureOpenList(list);
            this.InitItemList(list.Count);
            for (int i = 0; i < this.itemList.Count; i++)
            {
                if (i < list.Count)
                {
                    ActivitySystemItem item = this.itemList[i].AddMissingComponent<ActivitySystemItem>();
                    item.Init();
                    item.SetInfo(2, list[i]);
                    this.itemList[i].SetActive(true);
                }
                else
                {
                    this.itemList[i].SetActive(false);
                }
            }

            this.ScrollView.ResetPosition();
            this.grid.Reposition();
        }

        /// <summary>
        /// The pool only grows. With 3 items and a count of 5, two clones of the template are
        /// added; with a count of 2, nothing changes.
        /// </summary>
        private void InitItemList(int count)
        {
            int countdel = count - this.itemList.Count;
            for (int i = 0; i < countdel; i++)
            {
                GameObject item = NGUITools.AddChild(this.grid.gameObject, this.template);
                this.itemList.Add(item);
            }
        }

        /// <summary>
        /// Gameplay-tab counterpart of ShowcActivityInfo, using GamiMode.info2 and item type 1.
        /// </summary>
        private void ShowdActivityInfo()
        {
            if (!this.ckb_GamePlay.value)
            {
                return;
            }

            List<PLiveness> list = Singleton<GamiMode>.Instance.info2;
            List<PLiveness> filterList = this.FilterActivityOpenList(list);
            this.InitItemList(filterList.Count);
            for (int i = 0; i < this.itemList.Count; i++)
            {
                if (i < filterList.Count)
                {
                    ActivitySystemItem item = this.itemList[i].AddMissingComponent<ActivitySystemItem>();
                    item.Init();
                    item.SetInfo(1, filterList[i]);
                    this.itemList[i].SetActive(true);
                }
                else
                {
                    this.itemList[i].SetActive(false);
                }
            }

            this.ScrollView.ResetPosition();
            this.grid.Reposition();
        }

        /// <summary>
        /// Task 281 is shown only when the team dungeon task is open. Every other task id is passed
        /// straight to OpenLevelLimitManager as its open-check key.
        /// </summary>
        private List<PLiveness> FilterActivityOpenList(List<PLiveness> list)
        {
            List<PLiveness> filterList = list.FindAll(
              o =>
              {
                  if (o.id == 281u)
                  {
                      return Singleton<TeamDungeonModel>.Instance.IsOpenTeamDungeonTask;
                  }
                  return OpenLevelLimitManager.CheckOpenState((int)o.id, false);
              });
            return filterList;
        }

        /// <summary>
        /// Moves one entry forward; at the last index it does nothing.
        /// </summary>
        private void OnNextClick(GameObject go)
        {
            if (this.NowPos != this.all.Count - 1)
            {
                this.NowPos++;
                this.ShowOtherGami(this.NowPos);
            }
            else
            {
                return;
            }
        }

        /// <summary>
        /// Moves one entry back; at index 0 it does nothing.
        /// </summary>
        private void OnLastClick(GameObject go)
        {
            if (this.NowPos != 0)
            {
                this.NowPos--;
                this.ShowOtherGami(this.NowPos);
            }
            else
            {
                return;
            }
        }

        /// <summary>
        /// Checks activity points before starting. Browsing buttons are hidden for the whole run,
        /// and isDoubleAuto is set only when the double auto button was pressed. The first train is
        /// sent at once; later ones are queued by ShowGamiInfo after each reply.
        /// </summary>
        private void OnAutoTrainClick(GameObject go)
        {
            var Idvo = BaseDataMgr.instance.GetDataById<SysShiShenVo>(Singleton<GamiMode>.Instance.GamiLvl);
            if (Singleton<GamiMode>.Instance.AllActivityPoint < Idvo.active)
            {
                Singleton<GamiMode>.Instance.isAutoTrain = false;
                MessageManager.Show(LanguageManager.GetWord("GamiView_1900"), MessageManager.ShowType.NORMAL);
                return;
            }

            this.btn_Next.SetActive(false);
            this.btn_Last.SetActive(false);
            Singleton<GamiMode>.Instance.isAutoTrain = true;
            if (go == this.btn_AutoTrainDouble.gameObject)
            {
                this.isDoubleAuto = true;
            }

            this.OnTrainClick(null);
        }

        /// <summary>
        /// Switches to the auto-running state: only the stop button can be used, and the manual
        /// train buttons are disabled.
        /// </summary>
        private void StarAutoTrain()
        {
            this.btn_AutoTrain.SetActive(false);
            this.btn_AutoTrainDouble.SetActive(false);
            this.btn_StopAutoTrain.SetActive(true);
            this.btn_Train.isEnabled = false;
            this.btn_DoubleTrain.isEnabled = false;
        }

        /// <summary>
        /// Serves both as the stop button's handler and as a reset called with null. It clears both
        /// auto flags, restores the manual buttons, and shows Last unless the view is at index 0.
        /// </summary>
        private void StopAutoTrain(GameObject go)
        {
            if (this.NowPos == 0)
            {
                this.btn_Last.SetActive(false);
            }
            else
            {
                this.btn_Last.SetActive(true);
            }

            Singleton<GamiMode>.Instance.isAutoTrain = false;
            this.isDoubleAuto = false;
            this.btn_StopAutoTrain.SetActive(false);
            this.btn_AutoTrain.SetActive(true);
            this.btn_AutoTrainDouble.SetActive(true);
            this.btn_Train.isEnabled = true;
            this.btn_DoubleTrain.isEnabled = true;
        }

        /// <summary>
        /// With the double toggle on and too few diamonds, it returns without a message and ends
        /// any auto run. Too few activity points shows a message and stops. With the toggle on, the
        /// request goes out only after the "GAMI_TRAIN" confirmation and reads the toggle at that
        /// moment. Otherwise the double flag comes from isDoubleAuto, which is false for a plain
        /// manual train.
        /// </summary>
        private void OnTrainClick(GameObject go)
        {
            SysShiShenVo Idvo = BaseDataMgr.instance.GetDataById<SysShiShenVo>(Singleton<GamiMode>.Instance.GamiLvl);
            if (this.DoubleTrain.value && Idvo.diam > MeVo.instance.diamond)
            {
                if (Singleton<GamiMode>.Instance.isAutoTrain)
                {
                    this.StopAutoTrain(null);
                }

                return;
            }

            if (Singleton<GamiMode>.Instance.AllActivityPoint < Idvo.active)
            {
                Singleton<GamiMode>.Instance.isAutoTrain = false;
                MessageManager.Show(LanguageManager.GetWord("GamiView_2000"), MessageManager.ShowType.NORMAL);
                this.StopAutoTrain(null);
                return;
            }

            if (this.DoubleTrain.value)
            {
                ConfirmMgr.Instance.ShowCommonAlert2(LanguageManager.GetWord("GamiView_2100"), "GAMI_TRAIN", delegate { Singleton<GamiControl>.Instance.request5(this.DoubleTrain.value, Singleton<GamiMode>.Instance.isAutoTrain); }, LanguageManager.GetWord("GamiView_2200"));
            }
            else
            {
                Singleton<GamiControl>.Instance.request5(this.isDoubleAuto, Singleton<GamiMode>.Instance.isAutoTrain);
            }
        }

        /// <summary>
        /// Checks activity points, then always asks for confirmation and sends a request with
        /// double set to true.
        /// </summary>
        private void OnDoubleClick(GameObject go)
        {
            SysShiShenVo Idvo = BaseDataMgr.instance.GetDataById<SysShiShenVo>(Singleton<GamiMode>.Instance.GamiLvl);

            if (Singleton<GamiMode>.Instance.AllActivityPoint < Idvo.active)
            {
                Singleton<GamiMode>.Instance.isAutoTrain = false;
                MessageManager.Show(LanguageManager.GetWord("GamiView_2300"), MessageManager.ShowType.NORMAL);
                return;
            }

            ConfirmMgr.Instance.ShowCommonAlert2(LanguageManager.GetWord("GamiView_2400"), "GAMI_TRAIN", delegate { Singleton<GamiControl>.Instance.request5(true, Singleton<GamiMode>.Instance.isAutoTrain); }, LanguageManager.GetWord("GamiView_2500"));
        }

        /// <summary>
        /// Acts as a toggle. If the displayed entry already follows, request6(0) clears the
        /// follower. Otherwise only entries in disList can be chosen; any other entry shows a
        /// message and sends nothing.
        /// </summary>
        private void FollowMaster()
        {
            if (Singleton<GamiMode>.Instance.NowFollowId == this.ShowID)
            {
                Singleton<GamiControl>.Instance.request6(0);
                return;
            }

            this.SelectId = this.ShowID;
            if (!Singleton<GamiMode>.Instance.disList.Contains(this.SelectId))
            {
                MessageManager.Show(LanguageManager.GetWord("GamiView_2600"), MessageManager.ShowType.NORMAL);
                return;
            }

            Singleton<GamiControl>.Instance.request6(this.SelectId);
        }

        /// <summary>
        /// Called for every toggle change but acts only when a toggle turns on. The "all" tab fills
        /// no list and only updates the arrow.
        /// </summary>
        private void OnStateChange(bool state) //总面板标签切换
        {
            if (state)
            {
                if (UIToggle.current == this.ckb_Develop)
                {
                    this.ShowcActivityInfo();
                }
                else if (UIToggle.current == this.ckb_GamePlay)
                {
                    this.ShowdActivityInfo();
                }

                this.arrow.SetActive(this.showArrow);
            }
        }

        /// <summary>
        /// Display ids whose model uses the larger, non-uniform scale in EffectCreateCallBack2.
        /// </summary>
        static private List<uint> D_GamiIDList = new List<uint> { 70002, 70004, 70006, 70008, 700012 };

        private Button btn_Next;
        private Button btn_Last;
        private Button btn_AutoTrain;
        private Button btn_Train;
        private Button btn_DoubleTrain;
        private Button btn_StopAutoTrain;
        private Button btn_AutoTrainDouble;
        private UISprite hhhd_Train;
        private UISprite hhhd_AutoTrain;
        private UILabel lbl_DoubleCost;
        private UILabel lbl_DoubleCostAuto;
        private Button AutoFollow;
        private UILabel Power;
        private UILabel Name;
        private GameObject Model;
        private UILabel GetGamilvl;
        private UILabel CostLabel;
        private UISprite CostIcon;
        private UIGrid grid;
        /// <summary>
        /// Pool of cloned task items shared by both tabs; it grows as needed and is never shrunk.
        /// </summary>
        private List<GameObject> itemList = new List<GameObject>();
        private UILabel NextAttr1;
        private UILabel NextAttr2;
        public UIScrollView ScrollView;
        private UILabel NowLevel;
        private UILabel NextLevel;
        private UISlider Slider;
        private UILabel sli_value;
        private UIToggle DoubleTrain;
        private UIToggle ckb_All;
        private UIToggle ckb_GamePlay;
        private UIToggle ckb_Develop;
        private UISprite hhhd_All;
        private UISprite hhhd_GamePlay;
        private UISprite hhhd_Develop;
        private GameObject ActivityItem;
        private GameObject MessagePool;
        private FightAwakeMessageView MessageItem;
        private uint NowID = 0; //当前雇佣兵Id
        /// <summary>
        /// Ordered display ids copied from GamiMode.GamiIDList on open; NowPos indexes into it.
        /// </summary>
        private List<uint> all = new List<uint>();
        /// <summary>
        /// Index in all of the entry being shown; the browse buttons change it.
        /// </summary>
        private int NowPos;
        private uint ShowID = 0; //当前展示雇佣兵Id
        private int subType = 0; //展示子界面类型
        private GameObject arrow;
        private GameObject template;
        private bool showArrow = false;
        /// <summary>
        /// Reused property map for SetGamiFightPower.
        /// </summary>
        private Dictionary<PropertyConst, int> GamiCount = new Dictionary<PropertyConst, int>();
        /// <summary>
        /// Rate and base exp from the latest training reply.
        /// </summary>
        private byte rate;
        private uint exp;
        private BaseDisplay display;
        /// <summary>
        /// The single model instance on screen; it is replaced on every model change and destroyed
        /// on close.
        /// </summary>
        private GameObject effectObj;
        /// <summary>
        /// True only during a run started from the double auto button; StopAutoTrain clears it.
        /// </summary>
        private bool isDoubleAuto = false;
        private uint SelectId = 0;
    }
}
