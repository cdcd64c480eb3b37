/*
 * Drives the panel that lists every row of the SysMaidSystemVo table as a grid entry and shows a
 * 3D model of the selected one. It also lets the player train (star up), break (grade up) and
 * follow the selected entry. Opening the view asks MaidControl for info, and MaidMode answers
 * through DataUpdated: code 1 rebuilds the grid, codes 3 to 6 refresh the train or break section.
 * Auto mode relies on shared flags: InitTrain and InitBreak set is_SendTrain or is_SendBreak after
 * each refresh, and Update sends one request per flag, so only one request is sent per reply. Init
 * must run first, because it caches every child reference and creates the grid clones that later
 * methods index.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.com.game.consts;
using Assets.Scripts.com.game.module.Role.Goods;
using Assets.Scripts.com.game.module.VIP;
using com.game.Public.Confirm;
using com.game.consts;
using UnityEngine;
using com.game.manager;
using com.game.module.test;
using Com.Game.Module.Manager;
using com.game.module.Mall;
using com.game.module.Role;
using com.game.sound;
using Com.Game.Module.Role;
using com.elrinia.bases.display.character;
using com.game.utils;
using Com.Game.Utils;
using com.game.vo;
using com.game.data;
using com.game.module.DailyGoal;
using Proto;
using com.net.interfaces;
using com.game.Public.Message;
using PCustomDataType;

namespace Com.Game.Module.Maid
{
    /// <summary>
    /// Singleton-style view (BaseView&lt;MaidView&gt;) shown in the city view type. Its fields are
    /// filled once in Init and then reused across every open and close.
    /// </summary>
    public class MaidView : BaseView<MaidView>
    {
        /// <summary>
        /// 服务器返回id的list
        /// </summary>
        private List<uint> _idList = new List<uint>();
        /// <summary>
        /// 战灵列表
        /// </summary>
        private List<GameObject> ItemList = new List<GameObject>();
        /// <summary>
        /// 当前选择的战灵模型容器
        /// </summary>
        private GameObject curMode;
        /// <summary>
        /// 当前选择的战灵
        /// </summary>
        private RoleDisplay roleMode;

        //跟随指引
        private GameObject Guide;
        /// <summary>
        /// 当前选中
        /// </summary>
        private uint NowMaid;
        /// <summary>
        /// 1-based position of the selected grid entry, from 1 to 10. Last, Next, OnStateChange and
        /// InitMaidGrid all move it, and SetScrollView reads it.
        /// </summary>
        private byte NowGrade;
        /// <summary>
        /// Cost item id of the step shown last, taken from whichever of InitTrain or InitBreak ran
        /// most recently. Both the train and the break handlers read it.
        /// </summary>
        private uint UseGoodsID;
        /// <summary>
        /// Required count of UseGoodsID for that same step, from cost[1] of the star or break
        /// record.
        /// </summary>
        private int UseCount;
        /// <summary>
        /// 培养中自动购买
        /// </summary>
        private bool Train_isAutoBuy = false;
        /// <summary>
        /// 突破中自动购买
        /// </summary>
        private bool Break_isAutoBuy = false;
        /// <summary>
        /// 培养自动
        /// </summary>
        public bool isAutoTrain = false;
        /// <summary>
        /// 突破自动
        /// </summary>
        public bool isAutoBreak = false;
        /// <summary>
        /// 培养道具是否足够
        /// </summary>
        private bool TrainCount = false;
        /// <summary>
        /// 突破道具是否足够
        /// </summary>
        private bool BreakCount = false;
        /// <summary>
        /// Bag count of the current cost item, cached by the last UpdateItemCount call.
        /// </summary>
        private int itemNum;
        private byte FollowTyps = 0;

        private bool isInTrain = false;
        private bool isInBreak = true;

        /// <summary>
        /// Ten star sprites from children "1" to "10", so stars[0] is child "1". SetStars lights
        /// them in order.
        /// </summary>
        private List<UISprite> stars = new List<UISprite>();

        private UILabel MaidName;

        private GameObject Model;
        private SpinWithMouse spin;

        //暂时当左右方向用
        private Button LastOne;
        private Button NextOne;

        private UIGrid MaidGrid;
        /// <summary>
        /// Hidden template row. Init clones it once per table row, so ItemList[i] always matches
        /// table row i.
        /// </summary>
        private GameObject MaidItem;

        private UILabel hh;
        private UILabel power;
        private UILabel atta;

        /// <summary>
        /// Train progress, break progress, and the preview slider that InitOutLine always sets to
        /// full.
        /// </summary>
        private UISlider Train_sli;
        private UISlider Break_sli;
        private UISlider Show_sli;

        private UILabel T_sli_value;
        private UILabel B_sli_value;
        private UILabel S_sli_value;

        /// <summary>
        /// Cost item slots for the train, break and preview sections. Each keeps a "num" label
        /// child for the bag count.
        /// </summary>
        private ItemContainer T_Item;
        private ItemContainer B_Item;
        private ItemContainer S_Item;

        private UILabel T_num;
        private UILabel B_num;
        private UILabel S_num;


        private GameObject TrainObj;
        private UIToggle Train_AutoBuy;
        private Button btn_Train;
        private Button btn_AutoTrain;
        private Button btn_StopTrain;
        private UILabel txt;

        private GameObject BreakObj;
        private UIToggle Break_AutoBuy;
        private Button btn_Break;
        private Button btn_AutoBreak;
        private Button btn_StopBreak;
        
        /// <summary>
        /// FullObj shows an owned entry that has no training left. NotFullObj shows the preview of
        /// an entry that is not owned.
        /// </summary>
        private GameObject FullObj;
        private GameObject NotFullObj;

        private Button btn_Follow;

        /// <summary>
        /// Parent for floating result messages. ChangeMessage clones the template `item` under it.
        /// </summary>
        private GameObject MessageInfo;
        private FightAwakeMessageView item;

        private UILabel lab_buy;
        private UIScrollView copydetailViews;

        private SpringPanel sprintPanel;

        /// <summary>
        /// One-shot send flags. InitTrain or InitBreak sets one after each refresh, and Update
        /// clears it when it sends. Selecting an entry also runs InitTrain or InitBreak, so the
        /// flag is usually already pending when auto mode starts, and the first auto request goes
        /// out on the next frame.
        /// </summary>
        private bool is_SendTrain = false;
        private bool is_SendBreak = false;

        /// <summary>
        /// Base collider size and centre of the model container. OnStateChange divides both by the
        /// model scale so the collider keeps the same world size whatever the scale.
        /// </summary>
        private Vector3 BoxSize = new Vector3(130, 336, 0);
        private Vector3 BoxPosition = new Vector3(0, 168, 0);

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
                return 325;
            }
        }


        /// <summary>
        /// Caches every child reference and wires the button handlers. It then creates one
        /// hidden-template clone per SysMaidSystemVo row, so the grid size is fixed here.
        /// InitMaidGrid indexes ItemList by the same table count.
        /// </summary>
        protected override void Init()
        {
            copydetailViews = this.FindInChild<UIScrollView>("left/ScrollView");
            lab_buy = this.FindInChild<UILabel>("buy/buy");

            Guide = FindChild("Guide");
            Guide.SetActive(false);

            MaidName = this.FindInChild<UILabel>("spiritName");

            btn_Follow = this.FindInChild<Button>("follow");
            btn_Follow.onClick = FollowClick;

            Model = FindChild("modelContianer");
            spin = Model.GetComponent<SpinWithMouse>();

            txt = NGUITools.FindInChild<UILabel>(btn_Follow.gameObject, "disable/txt");
            hh = NGUITools.FindInChild<UILabel>(btn_Follow.gameObject, "hh");
            power = this.FindInChild<UILabel>("right/power");

            // The star children must be named 1 to 10. A missing one leaves a null in the list,
            // which SetStars would then dereference.
            for (int i = 1; i <= 10; i++)
            {
                UISprite star = this.FindInChild<UISprite>("right/train/stars/" + i);
                stars.Add(star);
            }

            LastOne = this.FindInChild<Button>("btn_Last");
            NextOne = this.FindInChild<Button>("btn_Next");
            LastOne.onClick = OnLastClick;
            NextOne.onClick = OnNextClick;

            MaidGrid = this.FindInChild<UIGrid>("left/ScrollView/Grid");
            MaidItem = FindChild("left/ScrollView/Grid/0");
            MaidItem.SetActive(false); 

            atta = this.FindInChild<UILabel>("right/atta");

            Train_sli = this.FindInChild<UISlider>("right/train/slider");
            T_sli_value = this.FindInChild<UILabel>("right/train/slider/value");
            Break_sli = this.FindInChild<UISlider>("right/break/slider");
            B_sli_value = this.FindInChild<UILabel>("right/break/slider/value");
            Show_sli = this.FindInChild<UISlider>("right/NotFull/slider");
            S_sli_value = this.FindInChild<UILabel>("right/NotFull/slider/value");

            // AddMissingComponent reuses an existing ItemContainer or adds one. initContainer's
            // result is what gets stored.
            T_Item = NGUITools.AddMissingComponent<ItemContainer>(FindChild("right/train/Item")).initContainer();
            B_Item = NGUITools.AddMissingComponent<ItemContainer>(FindChild("right/break/Item")).initContainer();
            S_Item = NGUITools.AddMissingComponent<ItemContainer>(FindChild("right/NotFull/Item")).initContainer();

            T_num = NGUITools.FindInChild<UILabel>(T_Item.gameObject, "num");
            B_num = NGUITools.FindInChild<UILabel>(B_Item.gameObject, "num");
            S_num = NGUITools.FindInChild<UILabel>(S_Item.gameObject, "num");

            FullObj = FindChild("right/Full");
            FullObj.SetActive(false);
            NotFullObj = FindChild("right/NotFull");
            NotFullObj.SetActive(false);

            TrainObj = FindChild("right/train");
            Train_AutoBuy = this.FindInChild<UIToggle>("right/train/auto");
            btn_Train = this.FindInChild<Button>("right/train/btn_Train");
            btn_Train.onClick = OnbtnTrainClick;
            btn_AutoTrain = this.FindInChild<Button>("right/train/btn_AutoTrain");
            btn_AutoTrain.onClick = OnbtnAutoTrainClick;
            btn_StopTrain = this.FindInChild<Button>("right/train/btn_StopTrain");
            btn_StopTrain.onClick = OnbtnStopTrainClick;  

            BreakObj = FindChild("right/break");
            Break_AutoBuy = this.FindInChild<UIToggle>("right/break/auto");
            btn_Break = this.FindInChild<Button>("right/break/btn_Break");
            btn_Break.onClick = OnbtnBreakClick;
            btn_AutoBreak = this.FindInChild<Button>("right/break/btn_AutoBreak");
            btn_AutoBreak.onClick = OnbtnAutoBreakClick;
            btn_StopBreak = this.FindInChild<Button>("right/break/btn_StopBreak");
            btn_StopBreak.onClick = OnbtnStopBreakClick;  
      
            MessageInfo = FindChild("right/MessagePool");
            // Template for result messages. It stays in the pool and is only ever cloned.
            item = NGUITools.AddMissingComponent<FightAwakeMessageView>(FindChild("right/MessagePool/0"));

            List<SysMaidSystemVo> list = BaseDataMgr.instance.GetDataListByType<SysMaidSystemVo>();
            for (int i = 0; i < list.Count; i++)
            {
                GameObject items = NGUITools.AddChild(MaidGrid.gameObject, MaidItem);
                items.SetActive(true);
                ItemList.Add(items);
            }

        }

        /// <summary>
        /// Resets both auto-buy toggles on every open, then requests the info. The reply arrives
        /// later as MaidMode code 1.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            Train_AutoBuy.value = false;
            Break_AutoBuy.value = false;
            Singleton<MaidControl>.Instance.GetInfo();

            Guide.SetActive(false);

            // The buy strip shows only when buyFlag is 0 and isOneDay is set. Its price is diam[0]
            // of the price record with id 4934, wrapped in NGUI colour tags.
            if (Singleton<MaidMode>.Instance.buyFlag == 0 && Singleton<MaidMode>.Instance.isOneDay)
            {
                NGUITools.FindChild(this.gameObject, "buy").SetActive(true);
                lab_buy.text = "[2251ff]" + BaseDataMgr.instance.GetDataById<SysPriceVo>(4934).diam[0] + "[5e4641]" + LanguageManager.GetWord("MaidView_700");
            }
            else
            {
                NGUITools.FindChild(this.gameObject, "buy").SetActive(false);
            }

            //初始化
            if (copydetailViews != null && copydetailViews.panel != null)
            {
                // Springs the list back to its top position (-38, -155), the same target
                // SetScrollView uses for grades 1 to 3. Strength 8 sets the animation speed.
                Vector3 vector = new Vector3(-38, -155, 0);
                SpringPanel.Begin(copydetailViews.panel.cachedGameObject, vector, 8);
                sprintPanel = copydetailViews.GetComponent<SpringPanel>();
            }
        }

        /// <summary>
        /// Asks MaidMode to recompute its red tip before the view closes.
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            Singleton<MaidMode>.Instance.SetRedTips();
        }
        /// <summary>
        /// 选择当前战灵
        /// </summary>
        /// <param name="grade"></param>
        public void SelectNowMaid(byte grade)
        {
            // Grade is 1-based while ItemList is 0-based, so 0 returns early instead of indexing
            // -1. The toggle is set after OnStateChange so the grid highlight follows the
            // selection. Grades above the clone count throw.
            if (grade == 0) return;
            UIToggle toggle;
            OnStateChange(ItemList[grade - 1], grade);
            toggle = ItemList[grade- 1].GetComponent<UIToggle>();
            toggle.value = true;
        }
       

        /// <summary>
        /// Steps forward, stopping at 10. The hide at 10 must come after SelectNowMaid, because
        /// SetButton inside it can turn NextOne back on. SetButton also hides NextOne for an entry
        /// that is not owned, so stepping stops at the first such entry.
        /// </summary>
        private void OnNextClick(GameObject go)
        {
            LastOne.SetActive(true);
            if (NowGrade != 10)
            {
                NowGrade += 1;
                SelectNowMaid(NowGrade);
                if (NowGrade == 10) NextOne.SetActive(false);
                SetScrollView();
            }
        }
        /// <summary>
        /// Mirror of OnNextClick. It steps back to a floor of 1 and hides LastOne once it reaches
        /// 1.
        /// </summary>
        private void OnLastClick(GameObject go)
        {
            NextOne.SetActive(true);
            if (NowGrade != 1)
            {
                NowGrade -= 1;
                SelectNowMaid(NowGrade);
                if (NowGrade == 1) LastOne.SetActive(false);
                SetScrollView();
            }
        }
      
        /// <summary>
        /// Each row is 84 units tall. Grades 4 to 6 scroll by whole rows: grade 4 gives y = -155+84
        /// = -71, and grade 6 gives -155+252 = 97. Grades up to 3 stay at -155, and grades 7 and
        /// above clamp to 285.
        /// </summary>
        private void SetScrollView()
        {
            if (copydetailViews != null && copydetailViews.panel != null)
            {
                if(NowGrade>3&&NowGrade<7)
                {
                    Vector3 scrollPos = new Vector3(-38, -155+84*(NowGrade-3), 0);
                    SpringPanel.Begin(copydetailViews.panel.cachedGameObject, scrollPos, 8);
                }
                else if(NowGrade<=3)
                {
                    Vector3 scrollPos = new Vector3(-38, -155, 0);
                    SpringPanel.Begin(copydetailViews.panel.cachedGameObject, scrollPos, 8);
                }
                else
                {
                    Vector3 scrollPos = new Vector3(-38, 285, 0);
                    SpringPanel.Begin(copydetailViews.panel.cachedGameObject, scrollPos, 8);
                }
            }
        }

        /// <summary>
        /// Subscribes one handler to three models. CancelUpdateHandler removes the same three, so
        /// the two must stay paired.
        /// </summary>
        public override void RegisterUpdateHandler()
        {

            Singleton<MaidMode>.Instance.dataUpdated += DataUpdated;
            Singleton<RoleMode>.Instance.dataUpdated += DataUpdated;
            Singleton<GoodsMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<MaidMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<RoleMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<GoodsMode>.Instance.dataUpdated -= DataUpdated;
        }

        /// <summary>
        /// Goods or fortune changes only recount the cost item. MaidMode codes pick the refresh: 1
        /// means full info, 3 and 4 mean train and break results. Codes 5 and 6 clear the auto flag
        /// before refreshing, so Update sends nothing more. Any other code is ignored.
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

            if (sender == Singleton<MaidMode>.Instance)
            {
                switch (code)
                {
                    case 1:
                        InitMaidGrid(Singleton<MaidMode>.Instance.Infomaction.ids, Singleton<MaidMode>.Instance.Infomaction.grade);
                        UpdateItemCount();
                        // The buy strip is hidden as soon as any entry is owned.
                        if (Singleton<MaidMode>.Instance.Infomaction.ids.Count != 0)
                        {
                            NGUITools.FindChild(this.gameObject, "buy").SetActive(false);
                        }
                        break;

                    case 3:
                        InitTrain(Singleton<MaidMode>.Instance.Infomaction.star, Singleton<MaidMode>.Instance.Infomaction.grade, Singleton<MaidMode>.Instance.Infomaction.starExp);
                        break;

                    case 4:
                        InitBreak(Singleton<MaidMode>.Instance.Infomaction.grade, Singleton<MaidMode>.Instance.Infomaction.gradeExp);
                        break;

                    case 5:
                        isAutoTrain = false;
                        InitTrain(Singleton<MaidMode>.Instance.Infomaction.star, Singleton<MaidMode>.Instance.Infomaction.grade, Singleton<MaidMode>.Instance.Infomaction.starExp);
                        break;

                    case 6:
                        isAutoBreak = false;
                        InitBreak(Singleton<MaidMode>.Instance.Infomaction.grade, Singleton<MaidMode>.Instance.Infomaction.gradeExp);
                        break;
                }
            }
        }

        /// <summary>
        /// Refills each clone from table row i. The clone's name becomes the row id, which
        /// OnStateChange later parses back. Entries missing from the owned list are greyed.
        /// isOnlineList must not be null despite its default, since Contains is called on it.
        /// </summary>
        public void InitMaidGrid(List<uint> isOnlineList = null,byte grade=0)
        {
            _idList = isOnlineList;
            List<SysMaidSystemVo> list = BaseDataMgr.instance.GetDataListByType<SysMaidSystemVo>();
            for (int i = 0; i < list.Count; i++)
            {
                GameObject Newitem = ItemList[i];
                Newitem.name = list[i].id.ToString();

                UISprite sp = NGUITools.FindInChild<UISprite>(Newitem, "head/icon");
                UISprite spb = NGUITools.FindInChild<UISprite>(Newitem, "head/icon/effect_background");

                sp.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
                sp.spriteName = list[i].icon.ToString();
                
                if (_idList.Contains(list[i].id))
                {
                    sp.IsGray = false;
                    spb.IsGray = false;
                }
                else
                {
                    sp.IsGray = true;
                    spb.IsGray = true;
                }
                // Appends every table id to MaidMode.IdList on each call. The list is not cleared
                // here.
                Singleton<MaidMode>.Instance.IdList.Add(list[i].id);
                Newitem.SetActive(true);
                // A fresh local per iteration, so each click closure keeps its own 1-based
                // position instead of the final loop value.
                int position = i + 1;
                Newitem.GetComponent<Button>().onClick =(go => { OnStateChange(Newitem, position); });

                UILabel name = NGUITools.FindInChild<UILabel>(Newitem, "name");
                name.text = list[i].name;
            }
            MaidGrid.Reposition();

            // Grade 0 selects the first entry. Otherwise a followed entry wins: NowFollow minus
            // 9999 is used as the position, so a NowFollow of 10002 selects entry 3. With nothing
            // followed, the entry at the current grade is selected.
            if (grade == 0)
            {
                SelectNowMaid(1);
            }
            else if (Singleton<MaidMode>.Instance.NowFollow != 0)
            {
                SelectNowMaid((byte)(Singleton<MaidMode>.Instance.NowFollow - 9999));
                NowGrade = (byte)(Singleton<MaidMode>.Instance.NowFollow - 9999);
            }
            else
            {
                SelectNowMaid(grade);
                NowGrade = grade;
            }
        }

        /// <summary>
        /// Counts whichever cost applies. Star 10 means training is full, so the break record for
        /// the grade is used; otherwise it is the star record for (star, grade). cost[0] is the
        /// item id and cost[1] the required count. For example, 3 in the bag against 5 shows "3/5"
        /// in red and clears TrainCount. Only one of the two flags is updated per call.
        /// </summary>
        private void UpdateItemCount()
        {
            if (Singleton<MaidMode>.Instance.Infomaction.star != 10)
            {
                SysMaidStar info = BaseDataMgr.instance.GetMaidStarInfo(Singleton<MaidMode>.Instance.Infomaction.star, Singleton<MaidMode>.Instance.Infomaction.grade);

                itemNum = Singleton<GoodsMode>.Instance.getGoodsCountInBag(info.cost[0]);

                TrainCount = itemNum >= info.cost[1];
                T_num.text = itemNum + "/" + info.cost[1];
                if (itemNum >= info.cost[1])
                {
                    TrainCount = true;
                    T_num.color = Color.white;
                }
                else
                {
                    TrainCount = false;
                    T_num.color = Color.red;
                }
            }
            else
            {
                SysMaidBreak info = BaseDataMgr.instance.GetDataById<SysMaidBreak>(Singleton<MaidMode>.Instance.Infomaction.grade);

                itemNum = Singleton<GoodsMode>.Instance.getGoodsCountInBag(info.cost[0]);

                BreakCount = itemNum >= info.cost[1];
                B_num.text = itemNum + "/" + info.cost[1];
                if (itemNum >= info.cost[1])
                {
                    BreakCount = true;
                    B_num.color = Color.white;
                }
                else
                {
                    BreakCount = false;
                    B_num.color = Color.red;
                }
            }
        }

        /// <summary>
        /// Hides the model container until CreateMode receives the new model. The entry id is read
        /// back from the clone name set by InitMaidGrid, so Convert fails if the grid has not been
        /// filled yet.
        /// </summary>
        private void OnStateChange(GameObject GO, int num)
        {

            NowGrade =(byte) num;
            Model.SetActive(false);
            NowMaid = Convert.ToUInt32(GO.name);
            InitPanel(Singleton<MaidMode>.Instance.Infomaction, Convert.ToUInt32(GO.name));
            
            SysMaidSystemVo info = BaseDataMgr.instance.GetDataById<SysMaidSystemVo>(NowMaid);
            MaidName.text = info.name;
            // model_radio1 is a percentage. A value of 80 gives scale 0.8, collider size 130/0.8 =
            // 162.5 by 336/0.8 = 420, and centre y 168/0.8 = 210. The float casts avoid integer
            // division, which would give 0 and then divide by zero.
            Model.transform.localScale = Vector3.one * info.model_radio1 / 100;

            Model.GetComponent<BoxCollider>().size = BoxSize / ((float)info.model_radio1 / 100);

            Model.GetComponent<BoxCollider>().center = BoxPosition / ((float)info.model_radio1 / 100);

            // Model loading finishes through the CreateMode callback, possibly after the selection
            // or the view has changed.
            DisplayCreater.CreateMaidObj(info, CreateMode);

            SetButton();
        }


        /// <summary>
        /// Releases the previous model before taking the new one. If the view closed while loading,
        /// the new object is destroyed and nothing is attached.
        /// </summary>
        private void CreateMode(GameObject go, RoleDisplay rm)
        {
            if (roleMode != null)
            {
                roleMode.Dispose();
            }

            if (curMode != null)
            {
                UnityEngine.GameObject.Destroy(curMode);
            }

            if (IsOpened == false)
            {
                GameObject.Destroy(go);
                return;
            }

            roleMode = rm;
            curMode = go;
            go.transform.parent = Model.transform;
            go.transform.localPosition = Vector3.zero;
            // The model sits at scale 100 inside a container scaled by model_radio1/100. It is
            // turned 180 degrees about Y.
            go.transform.localScale = Vector3.one*100f;
            go.transform.localRotation = Quaternion.AngleAxis(180, new Vector3(0, 1, 0));

            // The model's own collider is disabled so input reaches the container's BoxCollider,
            // which SpinWithMouse rotates through spin.target.
            if (go.GetComponent<Collider>() != null)
            {
                go.GetComponent<Collider>().enabled = false;
            }

            // NGUITools.SetLayer applies the "Mode" layer to the object and all its children.
            NGUITools.SetLayer(go, LayerMask.NameToLayer("Mode"));

            Model.SetActive(true);

            spin.target = go.transform;
                                                                                 
            PlayAnimation(go);
            
        }

        /// <summary>
        /// Plays "show", then "idel" once the show clip's length has passed. The root object must
        /// carry an Animation with a "show" clip. The null check covers the model being destroyed
        /// by a newer selection or by Destroy before the timer fires.
        /// </summary>
        private void PlayAnimation(GameObject go)
        {
            Animation showAction = go.GetComponent<Animation>();
            showAction.Play("show");
            vp_Timer.In(showAction.GetClip("show").length, delegate ()
            {
                if (go != null)
                {
                    go.GetComponentInChildren<Animation>().Play("idel");
                }
            });

        }

        /// <summary>
        /// Besides the base teardown, it destroys the model object and disposes its RoleDisplay.
        /// </summary>
        public override void Destroy()
        {
            base.Destroy();
            if (curMode != null)
            {
                UnityEngine.GameObject.Destroy(curMode);
            }

            if (roleMode != null)
            {
                roleMode.Dispose();
                roleMode = null;
            }
        }

        /// <summary>
        /// Runs every frame. While VIPYueKaWuXianView is open, the model and the guide are hidden;
        /// otherwise the model container is reactivated whenever it is inactive.
        /// </summary>
        public override void Update()
        {
            if (Singleton<VIPYueKaWuXianView>.Instance.IsOpened)
            {
                if (Model.activeSelf)
                {
                    Model.SetActive(false);
                }

                if (Guide.activeSelf)
                {
                    Guide.SetActive(false);
                }
            }
            else
            {
                if (!Model.activeSelf)
                {
                    Model.SetActive(true);
                }
            }



            // In auto mode the stop button replaces the auto button, and one request is sent per
            // pending flag. Each reply runs InitTrain again, which re-arms the flag, so requests
            // go out in step with the replies.
            if (isAutoTrain == true)
            {
                btn_StopTrain.SetActive(true);
                btn_AutoTrain.SetActive(false);
                if (is_SendTrain)
                {
                    is_SendTrain = false;
                    Debug.Log("In");
                    Singleton<MaidControl>.Instance.TrainUp(Train_AutoBuy.value);
                }
            }
            else
            {
                // Outside auto mode the train button is re-enabled every frame, undoing the
                // disable done when auto mode starts.
                btn_Train.isEnabled = true;
                btn_StopTrain.SetActive(false);
                btn_AutoTrain.SetActive(true);
            }

            if (isAutoBreak == true)
            {
                btn_StopBreak.SetActive(true);
                btn_AutoBreak.SetActive(false);
                if (is_SendBreak)
                {
                    is_SendBreak = false;
                    Singleton<MaidControl>.Instance.Break(Break_AutoBuy.value);
                }
            }
            else
            {
                btn_Break.isEnabled = true;
                btn_StopBreak.SetActive(false);
                btn_AutoBreak.SetActive(true);
            }

        }

        /// <summary>
        /// Each row is read as [property id, unused here, value], and FightAwakePoint turns the
        /// collected values into the power label. A property id that repeats across rows makes
        /// Dictionary.Add throw.
        /// </summary>
        private void InitAttr(uint[][] tem)
        {
            Dictionary<PropertyConst, int> dic = new Dictionary<PropertyConst, int>();
            for (int i = 0, max = tem.Length; i < max; i++)
            {
                uint[] kk = tem[i];
                dic.Add((PropertyConst)kk[0], (int)kk[2]);
            }

            power.text = (GoodsConst.FightAwakePoint(dic, false)).ToString();
        }

        /// <summary>
        /// Checks run in order. If daily goal 17 has state 0 while buyFlag is 0 and isOneDay is
        /// set, the VIP view opens. If nothing is owned, Get is requested when isOneDay holds with
        /// the goal state non-zero, or when isOneDay is false. Every other case, including nothing
        /// owned with buyFlag set and goal state 0, ends in a confirm dialog whose text depends on
        /// whether the selection is already followed.
        /// </summary>
        private void FollowClick(GameObject go)
        {
            
            PDailyGoal gol = Singleton<DailyGoalMode>.Instance.GetPDailyGoal(17);

            if (Singleton<MaidMode>.Instance.buyFlag == 0 && Singleton<MaidMode>.Instance.isOneDay && gol.state == 0)
            {
                Singleton<VIPYueKaWuXianView>.Instance.OpenView();
                return;
            }

            if (Singleton<MaidMode>.Instance.Infomaction.ids.Count == 0 && Singleton<MaidMode>.Instance.isOneDay && gol.state != 0)
            {
                Singleton<MaidControl>.Instance.Get();
                return;
            }

            if (Singleton<MaidMode>.Instance.Infomaction.ids.Count == 0 && Singleton<MaidMode>.Instance.isOneDay == false)
            {
                Singleton<MaidControl>.Instance.Get();
                return;
            }

            if (Singleton<MaidMode>.Instance.NowFollow != NowMaid)
            {
                ConfirmMgr.Instance.ShowCommonAlert2(LanguageManager.GetWord("MaidView_900"), "OK_CANCEL", new ClickCallback(SendFoloow), string.Empty, null, string.Empty);
            }
            else
            {
                ConfirmMgr.Instance.ShowCommonAlert2(LanguageManager.GetWord("MaidView_1000"), "OK_CANCEL", new ClickCallback(SendFoloow), string.Empty, null, string.Empty);
            }
        }

        /// <summary>
        /// Re-checks at confirm time. It follows the selected entry, or sends 0 to stop following
        /// the one already followed.
        /// </summary>
        private void SendFoloow()
        {
            if (Singleton<MaidMode>.Instance.NowFollow != NowMaid)
            {
                Singleton<MaidControl>.Instance.Follow(NowMaid);
            }
            else
            {
                Singleton<MaidControl>.Instance.Follow(0);
            }
        }

        /// <summary>
        /// Three states. With nothing owned, the label and guide depend on the same buy and goal
        /// test as FollowClick. With an entry followed, the label tells whether the selection is
        /// that entry. With none followed, there is a plain follow label. In the last two states an
        /// unowned selection disables the button, hides NextOne and shows a reason text.
        /// </summary>
        public void SetButton()
        {
            if (Singleton<MaidMode>.Instance.Infomaction.ids.Count == 0)
            {
                PDailyGoal gol = Singleton<DailyGoalMode>.Instance.GetPDailyGoal(17);

                if (Singleton<MaidMode>.Instance.buyFlag == 0 && Singleton<MaidMode>.Instance.isOneDay && gol.state == 0)
                {
                    hh.text = LanguageManager.GetWord("MaidView_1100");
                    NGUITools.SetActive(btn_Follow.FindInChild<UISprite>("icon"), false);
                    Guide.SetActive(true);
                }
                else
                {
                    hh.text = LanguageManager.GetWord("MaidView_500");
                    NGUITools.SetActive(btn_Follow.FindInChild<UISprite>("icon"), false);
                    Guide.SetActive(false);
                }

                btn_Follow.isEnabled = true;

                NextOne.SetActive(true);
            }

            else if (Singleton<MaidMode>.Instance.NowFollow!=0)
            {
                NGUITools.SetActive(btn_Follow.FindInChild<UISprite>("icon"), false);
                Guide.SetActive(false);
                if (NowMaid == Singleton<MaidMode>.Instance.NowFollow)
                {
                    hh.text = LanguageManager.GetWord("MaidView_1200");


                    btn_Follow.isEnabled = true;

                    NextOne.SetActive(true);
                }
                else
                {
                    hh.text = LanguageManager.GetWord("MaidView_1300");
                    btn_Follow.isEnabled = true;

                    NextOne.SetActive(true);
                }

                if (!Singleton<MaidMode>.Instance.Infomaction.ids.Contains(NowMaid))
                {
                    btn_Follow.isEnabled = false;
                    NextOne.SetActive(false);

                    txt.text = LanguageManager.GetWord("MaidView_1400");

                }
            }

            else
            {
                NGUITools.SetActive(btn_Follow.FindInChild<UISprite>("icon"), false);
                if (!Singleton<MaidMode>.Instance.Infomaction.ids.Contains(NowMaid))
                {
                
                    NextOne.SetActive(false);
                    btn_Follow.isEnabled = false;
                    txt.text = LanguageManager.GetWord("MaidView_1500");

                }
                else
                {
                    hh.text = LanguageManager.GetWord("MaidView_1600");
                    btn_Follow.isEnabled = true;
                    NextOne.SetActive(true);
                }
            }
        }

        /// <summary>
        /// With enough items the request goes out at once. When short with auto-buy off, the item
        /// source guide opens. With auto-buy on, the purchase dialog runs first and its callback
        /// sends TrainUp. When TrainCount is false but the bag already holds UseCount and auto-buy
        /// is off, nothing is sent.
        /// </summary>
        private void OnbtnTrainClick(GameObject go)
        {
            PLimitGoods plimitGoods = Singleton<MallMode>.Instance.GetPLimitgoods(1, UseGoodsID);


            if (TrainCount)
            {
                Singleton<MaidControl>.Instance.TrainUp(Train_AutoBuy.value);
            }
            else
            {
                if (Singleton<GoodsMode>.Instance.getGoodsCountInBag(UseGoodsID) < UseCount && !Train_AutoBuy.value)
                {
                    Singleton<GoodsGuideToGetView>.Instance.OpenTheView(UseGoodsID);
                    return;
                }
                if (Train_AutoBuy.value)
                {
                    Singleton<MallMode>.Instance.ShowAutoBuyView(UseGoodsID, "FightAwakeView" + UseGoodsID, false, delegate ()
                   {
                       Singleton<MaidControl>.Instance.TrainUp(Train_AutoBuy.value);
                   });
                }
            }
        }
        /// <summary>
        /// Same decision as OnbtnTrainClick, using BreakCount and the break auto-buy toggle, and
        /// ending in Break.
        /// </summary>
        private void OnbtnBreakClick(GameObject go)
        {
            PLimitGoods plimitGoods = Singleton<MallMode>.Instance.GetPLimitgoods(1, UseGoodsID);

           
            if (BreakCount)
            {
                Singleton<MaidControl>.Instance.Break(Break_AutoBuy.value);
            }
            else
            {

                if (Singleton<GoodsMode>.Instance.getGoodsCountInBag(UseGoodsID) < UseCount && !Break_AutoBuy.value)
                {
                    Singleton<GoodsGuideToGetView>.Instance.OpenTheView(UseGoodsID);
                    return;
                }
                if (Break_AutoBuy.value)
                {
                    Singleton<MallMode>.Instance.ShowAutoBuyView(UseGoodsID, "FightAwakeView" + UseGoodsID, false, delegate ()
                    {
                        Singleton<MaidControl>.Instance.Break(Break_AutoBuy.value);

                    });
                }
            }
        }

        /// <summary>
        /// Sends nothing itself. It only sets isAutoTrain, and Update sends once is_SendTrain is
        /// pending. With auto-buy on, auto mode starts only from the purchase dialog's callback.
        /// </summary>
        private void OnbtnAutoTrainClick(GameObject go)
        {
            PLimitGoods plimitGoods = Singleton<MallMode>.Instance.GetPLimitgoods(1, UseGoodsID);


            if (TrainCount)
            {

                isAutoTrain = true;
                btn_Train.isEnabled = false;
            }
            else
            {
                if (Singleton<GoodsMode>.Instance.getGoodsCountInBag(UseGoodsID) < UseCount && !Train_AutoBuy.value)
                {
                    isAutoTrain = false;
                    Singleton<GoodsGuideToGetView>.Instance.OpenTheView(UseGoodsID);
                    return;
                }

                if (Train_AutoBuy.value)
                {
                    Singleton<MallMode>.Instance.ShowAutoBuyView(UseGoodsID, "FightAwakeView" + UseGoodsID, false, delegate ()
                    {
                        btn_Train.isEnabled = false;
                        isAutoTrain = true;
                    });
                }
            }
        }

        /// <summary>
        /// Break counterpart of OnbtnAutoTrainClick, gated on BreakCount and the break auto-buy
        /// toggle.
        /// </summary>
        private void OnbtnAutoBreakClick(GameObject go)
        {
            PLimitGoods plimitGoods = Singleton<MallMode>.Instance.GetPLimitgoods(1, UseGoodsID);

            
            if (BreakCount)
            {
                btn_Break.isEnabled = false;
                isAutoBreak = true;
            }
            else
            {
                if (Singleton<GoodsMode>.Instance.getGoodsCountInBag(UseGoodsID) < UseCount && !Break_AutoBuy.value)
                {
                    isAutoBreak = false;
                    Singleton<GoodsGuideToGetView>.Instance.OpenTheView(UseGoodsID);
                    return;
                }

                if (Break_AutoBuy.value)
                {
                    Singleton<MallMode>.Instance.ShowAutoBuyView(UseGoodsID, "FightAwakeView" + UseGoodsID, false, delegate ()
                    {
                        btn_Break.isEnabled = false;
                        isAutoBreak = true;
                    });
                }
            }
        }
        /// <summary>
        /// Only clears the flag and swaps the buttons. Update re-enables btn_Train on the next
        /// frame.
        /// </summary>
        private void OnbtnStopTrainClick(GameObject go)
        {
            isAutoTrain = false;
            btn_AutoTrain.SetActive(true);
            btn_StopTrain.SetActive(false);
        }

        private void OnbtnStopBreakClick(GameObject go)
        {
            isAutoBreak = false;
            btn_AutoBreak.SetActive(true);
            btn_StopBreak.SetActive(false);
        }

        /// <summary>
        /// Ignored while the view is closed. Otherwise each call clones a new message from the
        /// template and styles it by the multiplier.
        /// </summary>
        public void ChangeMessage(byte type, byte times, uint add)
        {
            if (IsOpened)
            {
                GameObject Getitem = NGUITools.AddChild(MessageInfo, item.gameObject);
                string info = SetMessage(type, times, add);
                Getitem.GetComponent<FightAwakeMessageView>().SetInfo(info);
                Getitem.GetComponent<FightAwakeMessageView>().SetInfoType(times);
                Getitem.SetActive(true);
            }
        }
        
        /// <summary>
        /// Types 1 and 2 select different word sets. A times of 1 gives the plain form; above 1 the
        /// multiplier is included. For example, types 2, times 3, add 50 builds word 2400 + "3" +
        /// word 2500 + "50" + word 2600. Times 0 or any other type returns the empty string.
        /// </summary>
        private string SetMessage(byte types, byte times, uint add)
        {
            string Message = string.Empty;
            if (types == 1)
            {
                if (times == 1)
                {
                    Message = LanguageManager.GetWord("MaidView_1700") + add + LanguageManager.GetWord("MaidView_1800");
                }
                else if (times > 1)
                {
                    Message = LanguageManager.GetWord("MaidView_1900") + (float)times + LanguageManager.GetWord("MaidView_2000") + add + LanguageManager.GetWord("MaidView_2100");
                }
            }
            else if (types == 2)
            {
                if (times == 1)
                {
                    Message = LanguageManager.GetWord("MaidView_2200") + add + LanguageManager.GetWord("MaidView_2300");
                }
                else if (times > 1)
                {
                    Message = LanguageManager.GetWord("MaidView_2400") + (float)times + LanguageManager.GetWord("MaidView_2500") + add + LanguageManager.GetWord("MaidView_2600");
                }
            }
            return Message;
        }

        /// <summary>
        /// 更变星星显示
        /// </summary>
        /// <param name="num"></param>
        public void SetStars(int num)
        {
            // Every sprite is reset to "star03", then the first num are set to "star07"; num 4
            // lights stars[0] to stars[3]. A num above 10 throws on stars[10].
            if (num == 0)
            {
                foreach (UISprite star in stars)
                {
                    star.spriteName = "star03";
                }
                return;
            }

            foreach (UISprite start in stars)
            {
                start.spriteName = "star03";
            }

            for (int i = 0; i < num; i++)
            {
                stars[i].spriteName = "star07";
            }
        }

           

        /// <summary>
        /// Preview for an entry that is not owned. The attribute text comes from star_att[1] and
        /// power from star_att[0]. The slot shows goods 900043 greyed with count 0, and the slider
        /// is full. A null record returns early and leaves the previous labels in place.
        /// </summary>
        private void InitOutLine(SysMaidBreak info)
        {
            if (info == null) return;
            uint[][] listInfo = info.star_att[1];
            string tempInfo = string.Empty;
            for (int i = 0; i < listInfo.Length; i++)
            {
                tempInfo = tempInfo + VoUtils.GetAttrStr2(listInfo[i]) + "\n";
            }

            atta.text = tempInfo;


           

            S_Item.setGoods(900043, 0);
            S_Item.updateGoodsSprite(true);

            UISprite sp = NGUITools.FindInChild<UISprite>(S_Item.gameObject, "icon");
         
               
            sp.IsGray = true;
            

            Show_sli.value = 1;
            S_sli_value.text = LanguageManager.GetWord("MaidView_2700");
            InitAttr(info.star_att[0]);
        }

        /// <summary>
        /// Shows the final level, star_att[9] (the tenth), with all ten stars lit. Unlike
        /// InitOutLine it does not check info for null.
        /// </summary>
        private void InitFull(SysMaidBreak info)
        {

            uint[][] listInfo = info.star_att[9];
            string tempInfo = string.Empty;
            for (int i = 0; i < listInfo.Length; i++)
            {
                tempInfo = tempInfo + VoUtils.GetAttrStr2(listInfo[i]) + "\n";
            }
            atta.text = tempInfo;

            InitAttr(info.star_att[9]);
            SetStars(10);
        }

        public void SetItem(byte types, byte starNum, byte grade)
        {
        }

        /// <summary>
        /// Progress is starExp over the star record's exp; 30 of 120 gives 0.25 and "30/120".
        /// Attributes are read at index starNum, so starNum must be within star_att. The bag count
        /// label and TrainCount are left to UpdateItemCount. The last step re-arms the auto-train
        /// send.
        /// </summary>
        public void InitTrain(byte starNum, byte grade, uint starExp)
        {
            SetStars(starNum);
            
            SysMaidStar info = BaseDataMgr.instance.GetMaidStarInfo(starNum, grade);
            SysMaidBreak Binfo = BaseDataMgr.instance.GetDataById<SysMaidBreak>(grade);
            Train_sli.value = (float)starExp / info.exp;

            T_sli_value.text = starExp + "/" + info.exp;
            UseGoodsID = info.cost[0];
            UseCount = (int)info.cost[1];
            int NownuOfgoods = Singleton<GoodsMode>.Instance.getGoodsCountInBag(info.cost[0]);
           
            T_Item.setGoods(info.cost[0], 0);
            T_Item.updateGoodsSprite(true);
            uint[][] listInfo = Binfo.star_att[starNum];
            string tempInfo = string.Empty;
            for (int i = 0; i < listInfo.Length; i++)
            {
                tempInfo = tempInfo + VoUtils.GetAttrStr2(listInfo[i]) + "\n";
            }
            atta.text = tempInfo;

            InitAttr(Binfo.star_att[starNum]);
            is_SendTrain=true;
        }

        /// <summary>
        /// Progress target is lvup[2][0] of the grade record. Unlike InitTrain, it also recounts
        /// the bag and sets BreakCount and B_num. Attributes always come from star_att[9], and the
        /// last step re-arms the auto-break send.
        /// </summary>
        public void InitBreak(byte grade, uint gradeExp)
        {
            SysMaidBreak info = BaseDataMgr.instance.GetDataById<SysMaidBreak>(grade);
            Break_sli.value = (float)gradeExp / info.lvup[2][0];
            B_sli_value.text = gradeExp + "/" + info.lvup[2][0];

            UseGoodsID = info.cost[0];
            UseCount = (int)info.cost[1];

            int NownuOfgoods = Singleton<GoodsMode>.Instance.getGoodsCountInBag(info.cost[0]);
    
            B_Item.setGoods(info.cost[0], 0);
            B_Item.updateGoodsSprite(true);
            B_num.text = NownuOfgoods + "/" + info.cost[1];

            BreakCount = NownuOfgoods >= info.cost[1];

            if (NownuOfgoods >= info.cost[1])
            {
                BreakCount = true;
                B_num.color = Color.white;
            }
            else
            {
                BreakCount = false;
                B_num.color = Color.red;
            }

            uint[][] listInfo = info.star_att[9];
            string tempInfo = string.Empty;
            for (int i = 0; i < listInfo.Length; i++)
            {
                tempInfo = tempInfo + VoUtils.GetAttrStr2(listInfo[i]) + "\n";
            }
            atta.text = tempInfo;
            is_SendBreak = true;


        }
        /// <summary>
        /// Swaps the visible section from train to break.
        /// </summary>
        public void OpenBreak()
        {
            BreakObj.SetActive(true);
            TrainObj.SetActive(false);
        }

        private void SetValue(float num1, float num2)
        {
        }

        /// <summary>
        /// Clears both auto flags, so changing the selection stops any auto loop. Only the owned
        /// entry whose id matches the current grade record's maid_id, with grade below 10, gets
        /// train or break. Star 10 or more means break, otherwise train.
        /// </summary>
        public void InitPanel(MaidInfoMsg_120_1 info, uint MaidId)
        {
            isAutoBreak = false;
            isAutoTrain = false;

            SysMaidBreak tempinfo = BaseDataMgr.instance.GetDataById<SysMaidBreak>(info.grade);
            if (info.ids.Contains(MaidId))
            {
                if (tempinfo.maid_id == MaidId && info.grade < 10)
                {
                    //培养或者突破
                    if (info.star >= 10)
                    {
                        FullObj.SetActive(false);
                        NotFullObj.SetActive(false);

                        TrainObj.SetActive(false);
                        BreakObj.SetActive(true);
                        // InitBreak does not set power, so it is set here from the tenth level
                        // before InitBreak runs.
                        InitAttr(tempinfo.star_att[9]);
                        
                        InitBreak(info.grade, info.gradeExp);
                    }
                    else
                    {
                        FullObj.SetActive(false);
                        NotFullObj.SetActive(false);

                        TrainObj.SetActive(true);
                        BreakObj.SetActive(false);
                        InitTrain(info.star, info.grade, info.starExp);
                    }
                }
                else
                {                  
                    //展示满突破
                    TrainObj.SetActive(false);
                    BreakObj.SetActive(false);

                    FullObj.SetActive(true);
                    NotFullObj.SetActive(false);
                    // Uses the record for the current grade, not one looked up by the selected id.
                    InitFull(tempinfo);
                }
            }
            else
            {
                //展示
                TrainObj.SetActive(false);
                BreakObj.SetActive(false);

                FullObj.SetActive(false);
                NotFullObj.SetActive(true);

                // Not owned: the break record is looked up by entry id for the preview.
                SysMaidBreak Binfo = BaseDataMgr.instance.GetMaid(MaidId);

                InitOutLine(Binfo);
            }

        }
    }
}
