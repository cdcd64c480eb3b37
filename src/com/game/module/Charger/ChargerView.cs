/*
 * Drives a panel for browsing models and raising the level and star count of the current entry. On
 * open it asks ChargerControl for data. It then rebuilds itself when ChargerMode, RoleMode or
 * GoodsMode raise certain dataUpdated codes. The last PCharger in ChargerList is taken as the
 * current one, and its lvl and star pick rows from SysZhanqiBreak and SysZhanqiStar that give item
 * costs, progress bars and attribute text. Auto train and auto break loop through ChargerMode
 * flags: each server update re-enters InitChargerTrain or InitChargerBreak, which schedules
 * another request half a second later while the flag is still set.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.com.game.consts;
using Assets.Scripts.com.game.module.Role.Goods;
using com.game.data;
using com.game.Public.Confirm;
using com.game.vo;
using Com.Game.Module.Role;
using com.game.module.test;
using com.game.manager;
using com.game.consts;
using com.game.module.FightAwake;
using UnityEngine;
using com.game.module.Mall;
using Proto;
using PCustomDataType;
using System.Reflection;

namespace Com.Game.Module.Charger
{
    /// <summary>
    /// Singleton panel. It reads the current entry from ChargerMode, sends requests through
    /// ChargerControl and shows the train, break or full section.
    /// </summary>
    public class ChargerView : BaseView<ChargerView>
    {

        /// <summary>
        /// Filled in Init with the ten sprites named "1" to "10", so stars[0] is star one; SetStars
        /// lights the first n of them.
        /// </summary>
        private List<UISprite> stars = new List<UISprite>();
        /// <summary>
        /// Set by ShowNowChrger to true when the train section is shown and false when the break
        /// section is.
        /// </summary>
        private bool isShowTrain = false;
        private bool isFull = false;

        /// <summary>
        /// Taken from the current PCharger in InitChargerTrain or InitChargerBreak, and sent with
        /// every train, break and choice request.
        /// </summary>
        private uint NowChargerID;  //当前选择称号Id
        /// <summary>
        /// First set from Pc.modelId, then overwritten in InitChargerInfo with the table's
        /// zhanqi_id[0]; the arrow buttons step it between 80001 and 80010.
        /// </summary>
        private uint NowModelID;// 当前选择称号模型
        /// <summary>
        /// Stepped together with NowModelID by the arrows, so both keep the same offset; SendFoloow
        /// sends it as the chosen level.
        /// </summary>
        private byte NowLvl;//当前显示斩气等级

        /// <summary>
        /// Item id read from the cost table; used for the auto-buy view and for the get-item guide
        /// when stock is short.
        /// </summary>
        private uint NowUseGoodsID_Train; //当前花费训练道具
        private uint NowUseGoodsID_Break;//当前花费突破道具
        /// <summary>
        /// Recomputed from bag stock whenever costs are refreshed: true when the bag count is at
        /// least the required count.
        /// </summary>
        private bool IsCanTrain = false;//是否可进行训练并且可以花费道具
        private bool IsCanBreak = false;//是否可进行突破并且拥有突破道具
        /// <summary>
        /// Set to true when auto training starts; SetTrainButton picks which train button shows
        /// from it.
        /// </summary>
        private bool InTrain = false;//标示是否处于训练的状态
        private bool InBreak = false;
        private bool isUpdateTrainOver;
        private bool isUpdateBreakOver;
        //all var
        private List<PCharger> ChargerList = new List<PCharger>();
        /// <summary>
        /// Model shown in the panel. LoadModel creates it only while this is null, so callers
        /// dispose it and null it first to force a reload.
        /// </summary>
        private RoleDisplay RoleModel;
        private UILabel ModelName;//当前选择称号模型

        private Button Btn_Last;
        //模型表现
        private Button Btn_Next;
        // 下一个模型
        private Button Btn_Set;
        private Button Btn_ShowHave;
        private GameObject Model;
        //显示界面
        private GameObject TrainObj;
        // 训练界面
        private GameObject BreakObj;
        //突破界面
        private UILabel NowAttack;
        // 当前属性
        private UILabel NextAttack;
        //  下一属性
        private UILabel AttackPower;
        private GameObject FullObj;
        //已满界面
        private GameObject MessageInfo;
        /// <summary>
        /// Template row under MessageInfo. ChangeMessage clones it for each new message instead of
        /// reusing it.
        /// </summary>
        private FightAwakeMessageView MessageItem;
        //信息展示
        private Button btn_AutoTrain;
        private Button btn_StopTrain;
        private Button btn_AutoBreak;
        private Button btn_StopBreak;
        //自动训练  
        private UISlider Sli_Train;
        private UISlider Sli_Break;
        private ItemContainer Train_Item;
        private ItemContainer Break_Item;
        private UIToggle Train_Auto;
        private UIToggle Break_Auto;

        //模型数组
        private List<uint> ModelIdList = new List<uint>
        {
            80001,80002,80003,80004,80005,80006,80007,80008,80009,80010,
        };
        public override bool isDestroy
        {
            get
            {
                return false;
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }

        public override ViewType viewType
        {
            get
            {
                return ViewType.CityView;
            }
        }

        public override int panelID
        {
            get
            {
                return 363;
            }
        }

        /// <summary>
        /// Looks up the widgets by child path and wires their handlers; the sections are filled
        /// later, from DataUpdated.
        /// </summary>
        protected override void Init()
        {
            this.ModelName = this.FindInChild<UILabel>("Modelname");
            this.Btn_Last = this.FindInChild<Button>("btn_Last");
            this.Btn_Last.onClick = OnLastClick;
            this.Btn_Next = this.FindInChild<Button>("btn_Next");
            this.Btn_Next.onClick = OnNextClick;
            this.Btn_Set = this.FindInChild<Button>("have/btn_change");
            this.Btn_Set.onClick = this.FollowClick;
            this.Btn_ShowHave = this.FindInChild<Button>("have/btn_have");
            this.Btn_ShowHave.SetActive(false);
            this.Model = this.FindChild("modelContianer");
            this.Model.transform.localPosition = new Vector3(-187f, -55f, 0f);
            this.TrainObj = this.FindChild("right/train");
            // Indices 1 to 10 match the star sprite names, giving exactly ten entries in stars.
            for (int i = 1; i < 11; i++)
            {
                UISprite sprite = this.FindInChild<UISprite>("right/train/stars/" + i);
                this.stars.Add(sprite);
            }
            this.BreakObj = this.FindChild("right/break");
            this.NowAttack = this.FindInChild<UILabel>("right/atts");
            this.NextAttack = this.FindInChild<UILabel>("right/nextatts");
            this.AttackPower = this.FindInChild<UILabel>("right/AttaPower");
            this.FullObj = this.FindChild("right/Full");
            this.FullObj.SetActive(false);
            this.MessageInfo = this.FindChild("right/MessagePool");
            // Makes sure the template child "0" carries a FightAwakeMessageView, which
            // ChangeMessage reads from every clone.
            this.MessageItem = NGUITools.AddMissingComponent<FightAwakeMessageView>(NGUITools.FindChild(this.MessageInfo, "0"));
            this.btn_AutoTrain = NGUITools.FindInChild<Button>(this.TrainObj, "btn_AutoTrain");
            this.btn_AutoTrain.onClick = OnAutoTrainClick;
            this.btn_StopTrain = NGUITools.FindInChild<Button>(this.TrainObj, "btn_StopTrain");
            this.btn_StopTrain.onClick = OnStopTrainClick;
            this.btn_AutoBreak = NGUITools.FindInChild<Button>(this.BreakObj, "btn_AutoBreak");
            this.btn_AutoBreak.onClick = OnAutoBreakClick;
            this.btn_StopBreak = NGUITools.FindInChild<Button>(this.BreakObj, "btn_StopBreak");
            this.btn_StopBreak.onClick = OnStopBreakClick;

            Sli_Train = NGUITools.FindInChild<UISlider>(TrainObj, "slider");
            Sli_Break = NGUITools.FindInChild<UISlider>(BreakObj, "slider");
            Train_Item = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(TrainObj, "Item"));
            Train_Item.initContainer();
            Break_Item = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(BreakObj, "Item"));
            Break_Item.initContainer();
            Train_Auto = NGUITools.FindInChild<UIToggle>(TrainObj, "auto");
            // The toggles write straight into ChargerMode, which passes the auto-buy flag with
            // each train or break request.
            EventDelegate.Add(Train_Auto.onChange, delegate
            {
                Singleton<ChargerMode>.Instance.isTrainAutoBuy = Train_Auto.value;
            });
            Break_Auto = NGUITools.FindInChild<UIToggle>(BreakObj, "auto");
            EventDelegate.Add(Break_Auto.onChange, delegate
            {
                Singleton<ChargerMode>.Instance.isBreakAutoBuy = Break_Auto.value;
            });
        }
        /// <summary>
        /// Disposes the model and clears all four flags. The half-second callbacks check
        /// isAutoTrain or isAutoBreak, so once these are false no more requests go out after
        /// closing.
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            if (RoleModel != null)
            {
                RoleModel.Dispose();
                RoleModel = null;
            }
            Singleton<ChargerMode>.Instance.isAutoBreak = false;
            Singleton<ChargerMode>.Instance.isAutoTrain = false;
            Singleton<ChargerMode>.Instance.isBreakAutoBuy = false;
            Singleton<ChargerMode>.Instance.isTrainAutoBuy = false;
        }
        /// <summary>
        /// Resets both auto-buy toggles, then requests data. The sections fill in when
        /// UPDATE_CHARGER_INFO arrives in DataUpdated.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            Train_Auto.value = false;
            Break_Auto.value = false;
            Singleton<ChargerControl>.Instance.GetChargerInfo();
        }
        #region 称号界面

        /// <summary>
        /// Shows exactly one of the start and stop train buttons, chosen by InTrain.
        /// </summary>
        private void SetTrainButton()
        {
            btn_AutoTrain.SetActive(!InTrain);
            btn_StopTrain.SetActive(InTrain);
        }
        public void SelectNowCharger(byte grade)
        {
        }
        //检查是否第一个模型显示已拥有  还是模型的最后一个显示当前称号在化神开展过程中不会被更改
        private void CheckLastAndNext()
        {
            // 80010 and 80001 are the last and first entries of ModelIdList, so the arrow is
            // hidden at each end of the range.
            if (NowModelID == 80010)//最后一个
            {
                Btn_Next.SetActive(false);
            }
            else
            {
                Btn_Next.SetActive(true);
            }
            if (NowModelID == 80001)
            {
                Btn_Last.SetActive(false);
            }
            else
            {
                Btn_Last.SetActive(true);
            }
            //比较当前模型id，和称号中最后一个模型id
            SysZhanqiBreak tem = BaseDataMgr.instance.GetDataById<SysZhanqiBreak>(ChargerList[ChargerList.Count - 1].lvl);
            if (tem.zhanqi_id[0] >= NowModelID)
            {
                Btn_Set.SetActive(true);
                Btn_ShowHave.SetActive(false);
            }
            else
            {
                Btn_ShowHave.SetActive(true);
                Btn_Set.SetActive(false);
            }
            // The set button's label depends on whether the browsed model is the one ChargerMode
            // reports as currently following.
            if (Singleton<ChargerMode>.Instance.NowOutChargerModelID == NowModelID)//如果是跟随
            {
                NGUITools.FindInChild<UILabel>(Btn_Set.gameObject, "label").text = LanguageManager.GetWord("ChargerView_100");
            }
            else
            {
                NGUITools.FindInChild<UILabel>(Btn_Set.gameObject, "label").text = LanguageManager.GetWord("ChargerView_200");
            }
        }
        #endregion
        #region 模型表现部分
        //下一个模型
        private void OnNextClick(GameObject go)
        {
            // Returns at the last model so NowModelID never passes 80010. Example: 80003 at lvl 3
            // becomes 80004 at lvl 4.
            if (NowModelID == 80010)
                return;
            NowModelID = NowModelID + 1;
            NowLvl = (byte)(NowLvl + 1);
            CheckLastAndNext();
            // The old model is disposed and nulled so LoadModel builds a new one for the new id.
            if (RoleModel != null)
            {
                RoleModel.Dispose();
                RoleModel = null;
            }
            LoadModel();
        }
        //上一个模型
        private void OnLastClick(GameObject go)
        {
            // Mirror of OnNextClick: returns at 80001, otherwise steps the id and level down by
            // one and reloads the model.
            if (NowModelID == 80001)
                return;
            NowModelID = NowModelID - 1;
            NowLvl = (byte)(NowLvl - 1);
            CheckLastAndNext();
            if (RoleModel != null)
            {
                RoleModel.Dispose();
                RoleModel = null;
            }
            LoadModel();
        }
        private void updateNextAndLast()
        {
        }
        /// <summary>
        /// Builds the model for the player's job with NowModelID; the load finishes asynchronously
        /// in LoadRoleCallBack. CheckLastAndNext runs either way so the buttons match NowModelID.
        /// </summary>
        private void LoadModel()
        {
            if (RoleModel == null)
            {
                RoleModel = new RoleDisplay();
                RoleModel.CraeteRoleWothCharger(MeVo.instance.job, 0, 0, 0, 0, 0, 0, NowModelID, new Com.Game.Module.Role.ModelControl(LoadRoleCallBack), 1,false,false,true);
            }
            CheckLastAndNext();
        }

        /// <summary>
        /// A null object means the load produced nothing, and the panel is left unchanged.
        /// Otherwise the object stays hidden until SetModel has placed it.
        /// </summary>
        private void LoadRoleCallBack(GameObject go)
        {
            if (go == null)
            {
                return;
            }
            go.SetActive(false);
            SetModel(go);
        }
        /// <summary>
        /// Parents the loaded base under the model container, sets its rotation and the "Mode"
        /// layer, then shows the object passed from the load callback.
        /// </summary>
        private void SetModel(GameObject go)
        {
            if (RoleModel != null && RoleModel.GoBase != null)
            {
                RoleModel.GoBase.transform.parent = Model.transform;
                // A base already at unit scale stays at one. Any other scale is replaced by 169 on
                // each axis.
                if (RoleModel.GoBase.transform.localScale != Vector3.one)
                {
                    RoleModel.GoBase.transform.localScale = new Vector3(169f, 169f, 169f);
                }
                RoleModel.GoBase.transform.localEulerAngles = new Vector3(30f, 180f, 0f);
                NGUITools.SetActive(RoleModel.GoBase, true);
                RoleModel.GoBase.transform.localPosition = Vector3.zero;
                NGUITools.SetLayer(RoleModel.GoBase, LayerMask.NameToLayer("Mode"));
                // The cloth's BoxCollider is switched off while the model is shown here.
                RoleModel.GoCloth.GetComponent<BoxCollider>().enabled = false;
                go.SetActive(true);
            }
        }
        #endregion
        #region 训练和突破部分

        /// <summary>
        /// Subscribes to all three models; CancelUpdateHandler removes the same three handlers.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<ChargerMode>.Instance.dataUpdated += this.DataUpdated;
            Singleton<RoleMode>.Instance.dataUpdated += this.DataUpdated;
            Singleton<GoodsMode>.Instance.dataUpdated += this.DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<ChargerMode>.Instance.dataUpdated -= this.DataUpdated;
            Singleton<RoleMode>.Instance.dataUpdated -= this.DataUpdated;
            Singleton<GoodsMode>.Instance.dataUpdated -= this.DataUpdated;
        }

        /// <summary>
        /// Refreshes the item counts and the can-train or can-break flag for the current entry
        /// only. The star table key is star * 100 + lvl, for example star 3 at lvl 2 gives 302.
        /// </summary>
        private void UpdateItemCount()
        {
            PCharger Charger = ChargerList[ChargerList.Count - 1];
            // Below ten stars the train cost applies; at ten stars the break cost for the level
            // applies.
            if (Charger.star < 10)
            {
                //训练道具
                SysZhanqiStar SysStar = BaseDataMgr.instance.GetDataById<SysZhanqiStar>(Charger.star * 100u + Charger.lvl);
                SetItemContainer(0, Train_Item, SysStar.cost[0], SysStar.cost[1]);
                if (Singleton<GoodsMode>.Instance.getGoodsCountInBag(SysStar.cost[0]) >= SysStar.cost[1])
                {
                    IsCanTrain = true;
                }
                else
                {
                    IsCanTrain = false;
                }
            }
            else
            {
                //突破道具
                SysZhanqiBreak SysBreak = BaseDataMgr.instance.GetDataById<SysZhanqiBreak>(Charger.lvl);
                SetItemContainer(1, Break_Item, SysBreak.cost[0], SysBreak.cost[1]);
                if (Singleton<GoodsMode>.Instance.getGoodsCountInBag(SysBreak.cost[0]) >= SysBreak.cost[1])
                {
                    IsCanBreak = true;
                }
                else
                {
                    IsCanBreak = false;
                }
            }
        }
        /// <summary>
        /// Changes to goods or fortune only refresh the item counts. Charger codes rebuild the
        /// sections.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            if (sender == Singleton<GoodsMode>.Instance && code == Singleton<GoodsMode>.Instance.UPDATE_GOODS)
            {
                UpdateItemCount();
            }
            else if (sender == Singleton<RoleMode>.Instance && code == Singleton<RoleMode>.Instance.UPDATE_FORTUNE)
            {
                UpdateItemCount();
            }
            if (sender == Singleton<ChargerMode>.Instance)
            {
                if (code == Singleton<ChargerMode>.Instance.UPDATE_CHARGER_INFO)
                {
                    // Closes any open waiting view once the reply has arrived.
                    if (Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.IsOpened)
                    {
                        Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.CloseView();
                    }
                    // InitChargerInfo must replace ChargerList before UpdateItemCount reads its
                    // last entry.
                    InitChargerInfo(Singleton<ChargerMode>.Instance.AllChargerInfo);
                    UpdateItemCount();
                    SetButton();
                }
                else if (code == Singleton<ChargerMode>.Instance.UPDATE_CHARGER_TRAIN)
                {
                    //训练
                    SetButton();
                    InitChargerInfo(Singleton<ChargerMode>.Instance.AllChargerInfo);
                }
                else if (code == Singleton<ChargerMode>.Instance.UPDATE_CHARGER_BREAK)
                {
                    SetButton();
                    InitChargerInfo(Singleton<ChargerMode>.Instance.AllChargerInfo);
                }
                else if (code == Singleton<ChargerMode>.Instance.UPDATE_CHOICE_CHARGER)
                {
                    //选择称号
                    if (Singleton<ChargerMode>.Instance.OutSetChargerID == NowModelID)
                    {
                        NGUITools.FindInChild<UILabel>(Btn_Set.gameObject, "label").text = LanguageManager.GetWord("ChargerView_300");
                    }
                    else
                    {
                        NGUITools.FindInChild<UILabel>(Btn_Set.gameObject, "label").text = LanguageManager.GetWord("ChargerView_400");
                    }
                }
            }
        }

        /// <summary>
        /// Does nothing while the panel is closed. Otherwise it clones the template row, fills in
        /// the text and shows the clone.
        /// </summary>
        public void ChangeMessage(byte type, byte times, uint add)
        {
            if (IsOpened)
            {
                GameObject mess = NGUITools.AddChild(MessageInfo, MessageItem.gameObject);
                string message = SetMessage(type, times, add);
                mess.GetComponent<FightAwakeMessageView>().SetInfo(message);
                mess.GetComponent<FightAwakeMessageView>().SetInfoType(times);
                mess.SetActive(true);
            }
        }

        /// <summary>
        /// Type 1 and type 2 pick separate word sets. A times of 1 gives the short form; above 1
        /// the count is included. For example, type 1, times 3, add 50 gives ChargerView_700 + "3"
        /// + ChargerView_800 + "50" + ChargerView_900. A times of 0, or any other type, returns an
        /// empty string.
        /// </summary>
        private string SetMessage(byte types, byte times, uint add)
        {
            string messages = string.Empty;
            if (types == 1)
            {
                if (times == 1f)
                {
                    messages = LanguageManager.GetWord("ChargerView_500") + add + LanguageManager.GetWord("ChargerView_600");
                }
                else if (times > 1f)
                {
                    messages = LanguageManager.GetWord("ChargerView_700") + times + LanguageManager.GetWord("ChargerView_800") + add + LanguageManager.GetWord("ChargerView_900");
                }
            }
            else if (types == 2)
            {
                if (times == 1f)
                {
                    messages = LanguageManager.GetWord("ChargerView_1000") + add + LanguageManager.GetWord("ChargerView_1100");
                }
                else if (times > 1f)
                {
                    messages = LanguageManager.GetWord("ChargerView_1200") + times + LanguageManager.GetWord("ChargerView_1300") + add + LanguageManager.GetWord("ChargerView_1400");
                }
            }
            return messages;
        }
        // 根据当前状态设置按钮
        private void SetButton()
        {
            btn_AutoBreak.SetActive(!Singleton<ChargerMode>.Instance.isAutoBreak);
            btn_StopBreak.SetActive(Singleton<ChargerMode>.Instance.isAutoBreak);
            btn_AutoTrain.SetActive(!Singleton<ChargerMode>.Instance.isAutoTrain);
            btn_StopTrain.SetActive(Singleton<ChargerMode>.Instance.isAutoTrain);
        }
        //初始化称号模块
        private void InitChargerInfo(ChargerInfoMsg_124_1 info)
        {
            ChargerList = info.list;
            ShowNowChrger(ChargerList[ChargerList.Count - 1]);
            SysZhanqiBreak SysBreak = BaseDataMgr.instance.GetDataById<SysZhanqiBreak>((uint)ChargerList[ChargerList.Count - 1].lvl);
            // Replaces the NowModelID that ShowNowChrger set from Pc.modelId with the model of the
            // current level's break row.
            NowModelID = SysBreak.zhanqi_id[0];
            CheckLastAndNext();
            SysZhanqiVo SysChar = BaseDataMgr.instance.GetDataById<SysZhanqiVo>(ChargerList[ChargerList.Count - 1].chargerId);
            ModelName.text = SysChar.name;
            NowLvl = ChargerList[ChargerList.Count - 1].lvl;
            if (Singleton<ChargerMode>.Instance.NowOutChargerModelID == NowModelID)
            {
                NGUITools.FindInChild<UILabel>(Btn_Set.gameObject, "label").text = LanguageManager.GetWord("ChargerView_1500");
            }
            else
            {
                NGUITools.FindInChild<UILabel>(Btn_Set.gameObject, "label").text = LanguageManager.GetWord("ChargerView_1600");
            }
            // The first data builds the model. Later updates swap the model only when
            // ShouldChangeModel is set, and then clear that flag so it applies once.
            if (RoleModel == null)
            {
                LoadModel();
            }
            else if (Singleton<ChargerMode>.Instance.ShouldChangeModel) //收到其他界面打开的话 不换当前称号的模型
            {
                Singleton<ChargerMode>.Instance.ShouldChangeModel = false;
                RoleModel.ChangeCharger(NowModelID);
            }
        }

        /// <summary>
        /// Picks the section from lvl and star. For example, lvl 4 at star 6 shows train, and lvl 4
        /// at star 10 shows break. At lvl 10 the full section is shown. A null argument returns
        /// before the attribute text is set.
        /// </summary>
        public void ShowNowChrger(PCharger Pc)
        {
            if (Pc == null)
            {
                return;
            }
            if (Pc.lvl < 10)
            {
                if (Pc.star < 10)  // 显示训练
                {
                    InitChargerTrain(Pc);
                    isShowTrain = true;
                    isFull = false;
                    TrainObj.SetActive(true);
                    BreakObj.SetActive(false);
                }
                else
                {
                    InitChargerBreak(Pc);
                    isShowTrain = false;
                    isFull = false;
                    TrainObj.SetActive(false);
                    BreakObj.SetActive(true);
                }
            }
            else if (Pc.lvl == 10)//显示已经满级
            {
                FullObj.SetActive(true);
                TrainObj.SetActive(false);
                BreakObj.SetActive(false);
            }
            UpdateAttr(Pc);
        }

        /// <summary>
        /// star_att is indexed by star from 0 to 10. Each row holds a property id at [0] and a
        /// value at [2], as InitAttr also reads them.
        /// </summary>
        private void UpdateAttr(PCharger Pc)
        {
            SysZhanqiBreak tebble = BaseDataMgr.instance.GetDataById<SysZhanqiBreak>(Pc.lvl);
            uint[][] nowtable = tebble.star_att[Pc.star];
            string nowAttrText = string.Empty;
            Dictionary<PropertyConst, int> CurrDic = FightAwakeMode.GetFightSetPropertyDic(nowtable);
            foreach (uint[] pp in nowtable)
            {
                nowAttrText = nowAttrText + VoUtils.GetAttrStr2(pp) + "\n";
            }
            NowAttack.text = nowAttrText;
            string nextstr = string.Empty;
            if (Pc.star < 10)
            {
                NGUITools.SetActive(NextAttack, true);
                // The next-step text is worked out row by row against the same index in the
                // current table. For example, a current 120 and a next 150 gives "+30".
                uint[][] nexttable = tebble.star_att[Pc.star + 1];
                for (var i = 0; i < nexttable.Length; i++)
                {
                    uint point = nexttable[i][2] - nowtable[i][2];
                    nextstr = nextstr + "+" + point + "\n";
                }
                NextAttack.text = nextstr;
            }
            else if (Pc.star == 10)
            {
                if (Pc.lvl < 10)
                {
                    // At ten stars the next step is star 0 of the next level's break row. At ten
                    // stars on lvl 10 a fixed word is shown instead.
                    SysZhanqiBreak nexttebble = BaseDataMgr.instance.GetDataById<SysZhanqiBreak>(Pc.lvl + 1u);
                    NGUITools.SetActive(NextAttack, true);
                    uint[][] nexttable = nexttebble.star_att[0];
                    for (var i = 0; i < nexttable.Length; i++)
                    {
                        uint point = nexttable[i][2] - nowtable[i][2];
                        nextstr = nextstr + "+" + point + "\n";
                    }
                    NextAttack.text = nextstr;
                }
                else
                {
                    NextAttack.text = LanguageManager.GetWord("ChargerView_1700");
                }
            }
            InitAttr(nowtable);
        }

        //训练模块信息
        private void InitChargerTrain(PCharger Pc)
        {
            NowChargerID = Pc.chargerId;
            NowModelID = Pc.modelId;
            SetStars(Pc.star);
            SysZhanqiStar SysStar = BaseDataMgr.instance.GetDataById<SysZhanqiStar>(Pc.star * 100u + Pc.lvl);
            NowUseGoodsID_Train = SysStar.cost[0];
            SetItemContainer(0, Train_Item, SysStar.cost[0], SysStar.cost[1]);
            SetSliderWithValue(Sli_Train, SysStar.exp, Pc.exp);
            //检查可否训练
            if (Singleton<GoodsMode>.Instance.getGoodsCountInBag(SysStar.cost[0]) >= SysStar.cost[1])
            {
                IsCanTrain = true;
            }
            else
            {
                IsCanTrain = false;
            }
            Singleton<ChargerMode>.Instance.SetChargerRedTips();
            // With auto-buy off, an item shortage while the stop button is visible ends the loop
            // by swapping the buttons back. In every other case another OnAutoTrainClick is queued
            // for 0.5 seconds later.
            if (!Singleton<ChargerMode>.Instance.isTrainAutoBuy)
            {
                if ((!IsCanTrain && btn_StopTrain.gameObject.activeSelf))
                {
                    btn_StopTrain.SetActive(false);
                    btn_AutoTrain.SetActive(true);
                }
                else
                {
                    // The callback checks the panel is still open and isAutoTrain is still set, so
                    // closing the panel or pressing stop cancels the pending step.
                    vp_Timer.In(0.5f, delegate
                  {
                      if (Singleton<ChargerView>.Instance.IsOpened && Singleton<ChargerMode>.Instance.isAutoTrain)
                      {
                          OnAutoTrainClick(null);
                      }
                  }, null);
                }
            }
            else
            {
                vp_Timer.In(0.5f, delegate
                  {
                      if (Singleton<ChargerView>.Instance.IsOpened && Singleton<ChargerMode>.Instance.isAutoTrain)
                      {
                          OnAutoTrainClick(null);
                      }
                  }, null);
            }
        }
        //训练按钮
        private void OnAutoTrainClick(GameObject go)
        {
            if (!Singleton<ChargerView>.Instance.IsOpened)
            {
                return;
            }
            InTrain = true;
            PLimitGoods tem = Singleton<MallMode>.Instance.GetPLimitgoods(1, NowUseGoodsID_Train);
            if (IsCanTrain)
            {
                Singleton<ChargerMode>.Instance.isAutoTrain = true;
                Singleton<ChargerControl>.Instance.ChargerTrain(NowChargerID, Singleton<ChargerMode>.Instance.isTrainAutoBuy);
                btn_AutoTrain.SetActive(false);
                btn_StopTrain.SetActive(true);
            }
            else
            {
                // When short of items with auto-buy on, the buy view keyed by
                // "ChargerViewAuto_Train" plus the item id decides: confirm starts training,
                // cancel stops it. With auto-buy off, the flag is cleared and the get-item guide
                // opens.
                if (Singleton<ChargerMode>.Instance.isTrainAutoBuy)
                {
                    Singleton<MallMode>.Instance.ShowAutoBuyView(NowUseGoodsID_Train, "ChargerViewAuto_Train" + NowUseGoodsID_Train, false, delegate
                    {
                        Singleton<ChargerMode>.Instance.isAutoTrain = true;
                        Singleton<ChargerControl>.Instance.ChargerTrain(NowChargerID, Singleton<ChargerMode>.Instance.isTrainAutoBuy);
                        btn_AutoTrain.SetActive(false);
                        btn_StopTrain.SetActive(true);
                    }, () =>
                    {
                        Singleton<ChargerMode>.Instance.isAutoTrain = false;
                        btn_AutoTrain.SetActive(true);
                        btn_StopTrain.SetActive(false);
                    });
                }
                else
                {
                    Singleton<ChargerMode>.Instance.isAutoTrain = false;
                    Singleton<Assets.Scripts.com.game.module.Role.Goods.GoodsGuideToGetView>.Instance.OpenTheView(NowUseGoodsID_Train, true);
                }
            }
        }

        //停止训练
        private void OnStopTrainClick(GameObject go)
        {
            Singleton<ChargerMode>.Instance.isAutoTrain = false;
            btn_AutoTrain.SetActive(true);
            btn_StopTrain.SetActive(false);
        }

        //初始化称号突破
        private void InitChargerBreak(PCharger Pc)
        {
            NowChargerID = Pc.chargerId;
            NowModelID = Pc.modelId;
            SysZhanqiBreak SysBreak = BaseDataMgr.instance.GetDataById<SysZhanqiBreak>(Pc.lvl);
            uint last = SysBreak.lvup[SysBreak.lvup.Length - 1][0];
            NowUseGoodsID_Break = SysBreak.cost[0];
            SetItemContainer(1, Break_Item, SysBreak.cost[0], SysBreak.cost[1]);
            SetSliderWithValue(Sli_Break, last, Pc.bless);
            //检查可否突破
            if (Singleton<GoodsMode>.Instance.getGoodsCountInBag(SysBreak.cost[0]) >= SysBreak.cost[1])
            {
                IsCanBreak = true;
            }
            else
            {
                IsCanBreak = false;
            }
            Singleton<ChargerMode>.Instance.SetChargerRedTips();
            // Same scheduling rule as training, driven by isBreakAutoBuy and isAutoBreak.
            if (!Singleton<ChargerMode>.Instance.isBreakAutoBuy)
            {
                if ((!IsCanBreak && btn_StopBreak.gameObject.activeSelf))
                {
                    btn_StopBreak.SetActive(false);
                    btn_AutoBreak.SetActive(true);
                }
                else
                {
                    vp_Timer.In(0.5f, delegate
                    {
                        if (Singleton<ChargerView>.Instance.IsOpened && Singleton<ChargerMode>.Instance.isAutoBreak)
                        {
                            OnAutoBreakClick(null);
                        }
                    }, null);
                }
            }
            else
            {
                vp_Timer.In(0.5f, delegate
                {
                    if (Singleton<ChargerView>.Instance.IsOpened && Singleton<ChargerMode>.Instance.isAutoBreak)
                    {
                        OnAutoBreakClick(null);
                    }
                }, null);
            }
        }
        //突破按钮
        private void OnAutoBreakClick(GameObject go)
        {
            if (!Singleton<ChargerView>.Instance.IsOpened)
            {
                return;
            }
            PLimitGoods tem = Singleton<MallMode>.Instance.GetPLimitgoods(1, NowUseGoodsID_Break);
            if (IsCanBreak)
            {
                Singleton<ChargerMode>.Instance.isAutoBreak = true;
                Singleton<ChargerControl>.Instance.ChargerBreak(NowChargerID, Singleton<ChargerMode>.Instance.isBreakAutoBuy);
                btn_AutoBreak.SetActive(false);
                btn_StopBreak.SetActive(true);
            }
            else
            {
                if (Singleton<ChargerMode>.Instance.isBreakAutoBuy)
                {
                    // When short of items with auto-buy on, isAutoBreak is set before the buy view
                    // opens. The cancel callback clears it again.
                    Singleton<ChargerMode>.Instance.isAutoBreak = true;
                    Singleton<MallMode>.Instance.ShowAutoBuyView(NowUseGoodsID_Break, "ChargerViewAuto_Break" + NowUseGoodsID_Break, false, delegate
                    {
                        Singleton<ChargerMode>.Instance.isAutoBreak = true;
                        Singleton<ChargerControl>.Instance.ChargerBreak(NowChargerID, Singleton<ChargerMode>.Instance.isBreakAutoBuy);
                        btn_AutoBreak.SetActive(false);
                        btn_StopBreak.SetActive(true);
                    }, () =>
                    {
                        Singleton<ChargerMode>.Instance.isAutoBreak = false;
                        btn_AutoBreak.SetActive(true);
                        btn_StopBreak.SetActive(false);
                    });
                }
                else
                {
                    Singleton<ChargerMode>.Instance.isAutoBreak = false;
                    Singleton<Assets.Scripts.com.game.module.Role.Goods.GoodsGuideToGetView>.Instance.OpenTheView(NowUseGoodsID_Break, true);
                }
            }
        }
        //取消突破
        private void OnStopBreakClick(GameObject go)
        {
            Singleton<ChargerMode>.Instance.isAutoBreak = false;
            btn_AutoBreak.SetActive(true);
            btn_StopBreak.SetActive(false);
        }

        /// <summary>
        /// Shows the cost item's icon and a "have/need" label, for example "3/5" when 3 are in the
        /// bag and 5 are needed.
        /// </summary>
        private void SetItemContainer(byte Type, ItemContainer Item, uint goodsid, uint cost)
        {
            int now;
            Item.setGoods(goodsid, 0, true);
            Item.updateGoodsSprite(true);
            now = Singleton<GoodsMode>.Instance.getGoodsCountInBag(goodsid);
            NGUITools.FindInChild<UILabel>(Item.gameObject, "num").text = now + "/" + cost;
        }

        /// <summary>
        /// The bar's fill is now divided by max; for example, exp 40 of 100 gives 0.4 and the label
        /// "40/100".
        /// </summary>
        private void SetSliderWithValue(UISlider sli, float max, float now)
        {
            sli.value = now / max;
            NGUITools.FindInChild<UILabel>(sli.gameObject, "value").text = now + "/" + max;
        }
        /// <summary>
        /// Every star is first reset to star03, then the first num are set to star07. For example,
        /// num 3 lights stars[0] to stars[2].
        /// </summary>
        public void SetStars(int num)
        {
            if (num == 0)
            {
                foreach (UISprite tem in stars)
                {
                    tem.spriteName = "star03";
                }
                return;
            }
            foreach (UISprite tem in stars)
            {
                tem.spriteName = "star03";
            }
            for (int i = 0; i < num; i++)
            {
                stars[i].spriteName = "star07";
            }

        }

        public override void Update()
        {
        }
        /// <summary>
        /// Disposes the model, if any, before the base view is destroyed.
        /// </summary>
        public override void Destroy()
        {
            if (RoleModel != null)
            {
                RoleModel.Dispose();
            }
            base.Destroy();
        }

        /// <summary>
        /// Builds a map from property id ([0]) to value ([2]) and shows the power score for it.
        /// Each property id may appear only once per table, since Dictionary.Add throws on a
        /// repeated key.
        /// </summary>
        private void InitAttr(uint[][] tem)
        {
            Dictionary<PropertyConst, int> Tebble = new Dictionary<PropertyConst, int>();
            for (int i = 0, end = tem.Length; i < end; i++)
            {
                uint[] value = tem[i];
                Tebble.Add((PropertyConst)value[0], (int)value[2]);
            }
            AttackPower.text = GoodsConst.FightAwakePoint(Tebble).ToString();
        }
        #endregion

        #region 跟随部分
        //跟随按钮
        private void FollowClick(GameObject go)
        {
            if (Singleton<ChargerMode>.Instance.NowOutChargerModelID != NowModelID)
            {
                ConfirmMgr.Instance.ShowCommonAlert2(LanguageManager.GetWord("ChargerView_1800"), "OK_CANCEL", SendFoloow);
            }
            else
            {
                ConfirmMgr.Instance.ShowCommonAlert2(LanguageManager.GetWord("ChargerView_1900"), "OK_CANCEL", SendFoloow);
            }
        }
        /// <summary>
        /// Sends the browsed entry and level when it is not the one following, or when nothing is
        /// set. Otherwise it sends 0, 0 to clear the choice.
        /// </summary>
        private void SendFoloow()
        {
            if (Singleton<ChargerMode>.Instance.NowOutChargerModelID != NowModelID || Singleton<ChargerMode>.Instance.OutSetChargerID==0)
            {
                Singleton<ChargerControl>.Instance.ChoiceCharger(NowChargerID, NowLvl); 
             }
            else
            {
                Singleton<ChargerControl>.Instance.ChoiceCharger(0, 0);
            }
        }
        #endregion


        #region 斩灵
        public void ChangeMessage(byte type, byte times)
        {
            if (IsOpened)
            {
            }
        }
        /// <summary>
        /// Type 1 and type 2 each map times 1, 2 and 4 to their own word. Any other times, or any
        /// other type, gives an empty string.
        /// </summary>
        private string SetMessage(byte types, byte times)
        {
            string messages = string.Empty;
            if (types == 1)
            {
                if (times == 1)
                {
                    messages = LanguageManager.GetWord("FightAwakeView_300");
                }
                else if (times == 2)
                {
                    messages = LanguageManager.GetWord("FightAwakeView_400");
                }
                else if (times == 4)
                {
                    messages = LanguageManager.GetWord("FightAwakeView_500");
                }
                else
                {
                    messages = string.Empty;
                }
            }
            else if (types == 2)
            {
                if (times == 1)
                {
                    messages = LanguageManager.GetWord("FightAwakeView_600");
                }
                else if (times == 2)
                {
                    messages = LanguageManager.GetWord("FightAwakeView_700");
                }
                else if (times == 4)
                {
                    messages = LanguageManager.GetWord("FightAwakeView_800");
                }
                else
                {
                    messages = string.Empty;
                }
            }
            return messages;
        }
        #endregion
    }
}
