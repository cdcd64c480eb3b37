/*
 * Drives the spirit screen: a grid built from the SysSpiritSystemVo config rows, the selected
 * spirit's 3D model, and one of four right-side panels (train, break, full, not owned). Opening
 * the view calls SpiritControl.GetInfo, and SpiritMode's dataUpdated codes then route through
 * DataUpdated into InitSpiritGrid, InitTrain or InitBreak. Selecting an item (click, Next/Last or
 * initial selection) goes through OnStateChange, which rebuilds the panel with InitPanel and
 * requests a model that arrives in CreateMode. NowGrade is the 1-based grid position of the
 * selection, NowSpirit its id, and UseGoodsID/UseCount hold the cost written by whichever of
 * InitTrain or InitBreak ran last. Auto train/break is a flag loop: button handlers set
 * isAutoTrain/isAutoBreak, InitTrain/InitBreak arm a send flag after 0.2 seconds, and Update sends
 * one request per arming.
 */
using System;
using System.Collections.Generic;
using com.game.consts;
using com.game.data;
using UnityEngine;
using ViewType = com.game.module.test.ViewType;
using Assets.Scripts.com.game.consts;
using com.game.module.test;
using com.game.module.Mall;
using Assets.Scripts.com.game.module.Role.Goods;
using com.game.manager;
using Com.Game.Module.Manager;
using com.game.Public.Confirm;
using com.game.vo;
using com.elrinia.bases.display;
using com.elrinia.bases.display.character;
using Proto;
using Object = UnityEngine.Object;

namespace Com.Game.Module.Spirit
{
    public class SpiritView : BaseView<SpiritView>
    {


        /// <summary>
        /// Ids the player owns, taken from SpiritMode in InitSpiritGrid; grid items whose config id
        /// is not in it are drawn gray.
        /// </summary>
        private List<uint> _idList = new List<uint>();
        /// <summary>
        /// One grid clone per config row, created once in Init; entry i matches config row i and is
        /// selected when NowGrade is i + 1.
        /// </summary>
        private List<GameObject> ItemList = new List<GameObject>();
        /// <summary>
        /// The model instance currently shown under Model; destroyed whenever a new one arrives, on
        /// close and on Destroy.
        /// </summary>
        private GameObject curMode;
        /// <summary>
        /// Config id of the selected spirit, parsed from the clicked item's GameObject name, which
        /// InitSpiritGrid sets to that id.
        /// </summary>
        private uint NowSpirit;
        /// <summary>
        /// 1-based position of the selected grid item; the Next/Last buttons keep it within 1 to
        /// 10.
        /// </summary>
        private byte NowGrade;
        /// <summary>
        /// Cost item id and required amount, written by InitTrain or InitBreak, whichever ran last,
        /// and read by all four train/break button handlers.
        /// </summary>
        private uint UseGoodsID;
        private int UseCount;
        private bool Train_isAutoBuy;
        private bool Break_isAutoBuy;
        /// <summary>
        /// Checked every frame by Update; cleared by the stop buttons, by InitPanel on each
        /// selection, and by SpiritMode update codes 5 and 6.
        /// </summary>
        public bool isAutoTrain;
        public bool isAutoBreak;
        /// <summary>
        /// True when the bag holds at least the required amount of the current cost item; set by
        /// UpdateItemCount and InitBreak and read by the button handlers.
        /// </summary>
        private bool TrainCount = false;
        private bool BreakCount = false;
        private int itemNum = 0;
        private bool isInBreak = true;
        /// <summary>
        /// Ten star sprites, filled in Init in child order "1" to "10", so index 0 is the first
        /// star.
        /// </summary>
        private List<UISprite> stars = new List<UISprite>();



        private byte FollowTyps = 0;
        private bool isInTrain = false;

        //Left
        private UILabel SpiritName;
        private GameObject Model;
        private SpinWithMouse spin;
        private Button LastOne;
        private Button NextOne;
        private UIGrid SpiritGrid;
        private GameObject SpiritItem;

        //Right
        private UILabel hh;  // 按钮文字
        private UILabel power;
        private UILabel atta;

        private UISlider Train_sli;
        private UISlider Break_sli;
        private UISlider Show_sli;
        private UILabel T_sli_value;
        private UILabel B_sli_value;
        private UILabel S_sli_value;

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



        private UILabel txt;// 已关注 未加入战斗 等的文字

        private GameObject BreakObj;
        private UIToggle Break_AutoBuy;
        private Button btn_Break;
        private Button btn_AutoBreak;
        private Button btn_StopBreak;

        private GameObject FullObj;

        private GameObject NotFullObj;

        private Button btn_Follow;


        /// <summary>
        /// Parent for floating result messages; item is the template that ChangeMessage clones into
        /// it.
        /// </summary>
        private GameObject MessageInfo;
        private FightAwakeMessageView item;

        /// <summary>
        /// Scroll view that SetScrollView springs to keep the selected grid item in sight.
        /// </summary>
        private UIScrollView copydetailViews;

        /// <summary>
        /// One-shot send flags: InitTrain/InitBreak set them 0.2 seconds after redrawing, and
        /// Update clears one and sends exactly one request while the matching auto flag is on.
        /// </summary>
        private bool is_SendTrain = false;
        private bool is_SendBreak = false;

        private Vector3 BoxSize = new Vector3(130, 336, 0);  //宠物选择碰撞框大小
        private Vector3 BoxPosition = new Vector3(0, 168, 0); //宠物选择碰撞框位置

        public SpiritView()
        {
        }

        public override bool isDestroy
        {
            get
            { return false; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        public override ViewType viewType
        {
            get { return ViewType.CityView; }
        }

        public override int panelID
        {
            get { return 293; }
        }

        /// <summary>
        /// Looks up every widget once, wires button callbacks, and clones one grid item per config
        /// row; InitSpiritGrid later indexes ItemList by that same row count, so both must read the
        /// same config list.
        /// </summary>
        protected override void Init()
        {
            copydetailViews = this.FindInChild<UIScrollView>("left/ScrollView");
            SpiritName = this.FindInChild<UILabel>("spiritName");
            btn_Follow = this.FindInChild<Button>("follow");
            btn_Follow.onClick = FollowClick;
            Model = FindChild("modelContianer");
            spin = Model.GetComponent<SpinWithMouse>();
            txt = NGUITools.FindInChild<UILabel>(btn_Follow.gameObject, "disable/txt");
            hh = NGUITools.FindInChild<UILabel>(btn_Follow.gameObject, "hh");
            power = this.FindInChild<UILabel>("right/power");

            // Star children are named "1" to "10", so stars ends with exactly ten entries and
            // SetStars can light at most ten.
            for (int i = 1; i <= 10; i++)
            {
                var c = this.FindInChild<UISprite>("right/train/stars/" + i);
                stars.Add(c);
            }

            LastOne = this.FindInChild<Button>("btn_Last");
            NextOne = this.FindInChild<Button>("btn_Next");
            LastOne.onClick = OnLastClick;
            NextOne.onClick = OnNextClick;

            SpiritGrid = this.FindInChild<UIGrid>("left/ScrollView/Grid");
            // Child "0" is only the clone template; it is hidden so just the clones built below
            // show in the grid.
            SpiritItem = FindChild("left/ScrollView/Grid/0");
            SpiritItem.SetActive(false);

            atta = this.FindInChild<UILabel>("right/atta");

            Train_sli = this.FindInChild<UISlider>("right/train/slider");
            T_sli_value = this.FindInChild<UILabel>("right/train/slider/value");
            Break_sli = this.FindInChild<UISlider>("right/break/slider");
            B_sli_value = this.FindInChild<UILabel>("right/break/slider/value");
            Show_sli = this.FindInChild<UISlider>("right/NotFull/slider");
            S_sli_value = this.FindInChild<UILabel>("right/NotFull/slider/value");

            // AddMissingComponent makes sure each item slot has an ItemContainer before
            // initContainer runs, whether or not the prefab already carries one.
            T_Item = FindChild("right/train/Item").AddMissingComponent<ItemContainer>().initContainer();
            B_Item = FindChild("right/break/Item").AddMissingComponent<ItemContainer>().initContainer();
            S_Item = FindChild("right/NotFull/Item").AddMissingComponent<ItemContainer>().initContainer();

            T_num = NGUITools.FindInChild<UILabel>(T_Item.gameObject, "num");
            B_num = NGUITools.FindInChild<UILabel>(B_Item.gameObject, "num");
            S_num = NGUITools.FindInChild<UILabel>(S_Item.gameObject, "num");

            // Full and NotFull stay hidden until InitPanel decides which of the four panels
            // applies to the selected spirit.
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
            // Template for floating messages; ChangeMessage clones it, so its own state is never
            // changed here.
            item = FindChild("right/MessagePool/0").AddMissingComponent<FightAwakeMessageView>();




            var dataList = BaseDataMgr.instance.GetDataListByType<SysSpiritSystemVo>();

            // Clones are created only here; later refreshes reuse them instead of adding more
            // children.
            for (int i = 0; i < dataList.Count;i++)
            {
                var go = NGUITools.AddChild(SpiritGrid.gameObject, SpiritItem);
                go.SetActive(true);
                ItemList.Add(go);
            }


        }

        /// <summary>
        /// Auto-buy is reset on every open so a purchase choice never carries over; the grid is
        /// filled only once SpiritMode raises code 1.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            Train_AutoBuy.value = false;
            Break_AutoBuy.value = false;
            Singleton<SpiritControl>.Instance.GetInfo();
        }

        /// <summary>
        /// The same three sources must be removed in CancelUpdateHandler, or a closed view would
        /// keep redrawing on their events.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<SpiritMode>.Instance.dataUpdated += DataUpdated;
            Singleton<Role.RoleMode>.Instance.dataUpdated += DataUpdated;
            Singleton<Role.GoodsMode>.Instance.dataUpdated += DataUpdated;




        }

        public override void CancelUpdateHandler()
        {
            Singleton<SpiritMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<Role.RoleMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<Role.GoodsMode>.Instance.dataUpdated -= DataUpdated;
        }

        /// <summary>
        /// Bag or fortune changes only refresh the cost counters; SpiritMode codes 1, 3, 4, 5 and 6
        /// rebuild the grid or one of the two progress panels.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            // The goods/fortune check and the SpiritMode check are separate ifs, but one sender
            // can match only one of them.
            if (sender == Singleton<Role.GoodsMode>.Instance && code == Singleton<Role.GoodsMode>.Instance.UPDATE_GOODS)
            {

                UpdateItemCount();

            }
            else if (sender == Singleton<Role.RoleMode>.Instance && code == Singleton<Role.RoleMode>.Instance.UPDATE_FORTUNE)
            {

                UpdateItemCount();

            }


            if (sender == Singleton<SpiritMode>.Instance)
            {
                switch (code)
                {
                    // Code 1 fills the grid and selects the position given by the player's grade,
                    // then refreshes the counters for that state.
                    case 1:
                        Singleton<SpiritView>.Instance.InitSpiritGrid(Singleton<SpiritMode>.Instance.Infomaction.ids,
                            Singleton<SpiritMode>.Instance.Infomaction.grade);
                        UpdateItemCount();
                        break;
                    // Codes 3 and 4 only redraw; InitTrain/InitBreak re-arm the send flag, which
                    // is what keeps an active auto loop going.
                    case 3:
                        InitTrain(Singleton<SpiritMode>.Instance.Infomaction.star,
                            Singleton<SpiritMode>.Instance.Infomaction.grade,
                            Singleton<SpiritMode>.Instance.Infomaction.starExp);
                        break;
                    case 4:
                        InitBreak(Singleton<SpiritMode>.Instance.Infomaction.grade,
                            Singleton<SpiritMode>.Instance.Infomaction.gradeExp);
                        break;
                    // Codes 5 and 6 stop the matching auto loop before redrawing, so the re-armed
                    // send flag does not fire another request.
                    case 5:
                        isAutoTrain = false;
                        InitTrain(Singleton<SpiritMode>.Instance.Infomaction.star,
                            Singleton<SpiritMode>.Instance.Infomaction.grade,
                            Singleton<SpiritMode>.Instance.Infomaction.starExp);
                        break;
                    case 6:
                        isAutoBreak = false;
                        InitBreak(Singleton<SpiritMode>.Instance.Infomaction.grade,
                            Singleton<SpiritMode>.Instance.Infomaction.gradeExp);
                        break;
                }
            }
        }


        /// <summary>
        /// For each config row i it renames clone i to the row id, sets icon and name, grays it
        /// unless the id is owned, and wires its click to select position i + 1; the selection then
        /// defaults to position 1 when grade is 0.
        /// </summary>
        public void InitSpiritGrid(List<uint> isOnlineList = null, byte grade = 0)
        {

            this._idList = isOnlineList;

            List<SysSpiritSystemVo> dataList = BaseDataMgr.instance.GetDataListByType<SysSpiritSystemVo>();
            for (int i = 0; i < dataList.Count; i++)
            {
                GameObject Newitem = ItemList[i];

                Newitem.name = dataList[i].id.ToString();
                UISprite icon = NGUITools.FindInChild<UISprite>(Newitem, "head/icon");
                UISprite background = NGUITools.FindInChild<UISprite>(Newitem, "head/icon/effect_background");
                icon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
                icon.spriteName = dataList[i].icon.ToString();

                // Icon and its background are grayed together so an unowned spirit looks uniformly
                // disabled.
                if (_idList.Contains(dataList[i].id))
                {
                    icon.IsGray = false;
                    background.IsGray = false;
                }
                else
                {
                    icon.IsGray = true;
                    background.IsGray = true;
                }

                Singleton<SpiritMode>.Instance.IdList.Add(dataList[i].id);


                Newitem.SetActive(true);
                // A per-iteration copy is needed because a C# for loop shares one i across
                // iterations; capturing i directly would make every click select position
                // dataList.Count + 1.
                int nt = i + 1;
                Newitem.GetComponent<Button>().onClick = (GameObject e) =>
                {
                    OnStateChange(Newitem, nt);

                };
                UILabel name = NGUITools.FindInChild<UILabel>(Newitem, "name");
                name.text = dataList[i].name;
            }

            this.SpiritGrid.Reposition();

            // The grade value doubles as a grid position: grade 3, for example, selects
            // ItemList[2].
            if (grade == 0)
            {
                SelectNowSpirit(1);
            }
            else
            {
                SelectNowSpirit(grade);
                NowGrade = grade;
            }
            updateNextAndLast();
        }

        /// <summary>
        /// Shows the cost of the next step for SpiritMode's current state: the star table's cost
        /// while star is below 10, else the break table's cost for the current grade; cost[0] is
        /// the item id and cost[1] the amount.
        /// </summary>
        private void UpdateItemCount()
        {
            if (Singleton<SpiritMode>.Instance.Infomaction.star != 10)
            {
                SysSpiritStar spiritstar = BaseDataMgr.instance.GetSpiritStarInfo(Singleton<SpiritMode>.Instance.Infomaction.star, Singleton<SpiritMode>.Instance.Infomaction.grade);
                var bagCount = Singleton<Role.GoodsMode>.Instance.getGoodsCountInBag(spiritstar.cost[0], -1);
                // Example: 3 in the bag against a cost of 5 shows "3/5" in red and leaves
                // TrainCount false; 5 or more turns it white and true.
                TrainCount = bagCount >= (spiritstar.cost[1]);
                T_num.text = bagCount + "/" + spiritstar.cost[1];
                if (bagCount >= spiritstar.cost[1])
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

                // At 10 stars the counter that matters is the breakthrough cost, so the break
                // label is updated instead of the train label.
                var spiritbreak = BaseDataMgr.instance.GetDataById<SysSpiritBreak>(Singleton<SpiritMode>.Instance.Infomaction.grade);
                var bagCount = Singleton<Role.GoodsMode>.Instance.getGoodsCountInBag(spiritbreak.cost[0], -1);
                BreakCount = bagCount >= (spiritbreak.cost[1]);
                B_num.text = bagCount + "/" + spiritbreak.cost[1];
                if (bagCount >= spiritbreak.cost[1])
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
        /// Selects a grid item: records position and id, rebuilds the right panel, applies the
        /// config's model scale, height and angle to Model, requests the model, then refreshes the
        /// follow button and Next/Last arrows.
        /// </summary>
        private void OnStateChange(GameObject GO, int num)
        {
            NowGrade = (byte)num;
            // Model stays hidden until CreateMode receives the new model, so the old pose is never
            // shown with the new transform.
            Model.SetActive(false);


            NowSpirit = uint.Parse(GO.name);
            InitPanel(Singleton<SpiritMode>.Instance.Infomaction, (uint.Parse(GO.name)));

            var SpiritInfo = BaseDataMgr.instance.GetDataById<SysSpiritSystemVo>(NowSpirit);
            SpiritName.text = SpiritInfo.name;




            // model_radio1 is a percentage: 150 gives a scale of 1.5.
            Model.transform.localScale = Vector3.one * SpiritInfo.model_radio1 / 100f;
            Model.transform.localPosition = new Vector3(Model.transform.localPosition.x, SpiritInfo.height1, Model.transform.localPosition.z);
            Model.transform.localEulerAngles = new Vector3(Model.transform.localEulerAngles.x, SpiritInfo.show_angle1, Model.transform.localEulerAngles.z);
            // The collider is divided by the same factor so its on-screen size stays 130 by 336;
            // at scale 1.5 its local size becomes about 86.7 by 224.
            Model.GetComponent<BoxCollider>().size = BoxSize / (SpiritInfo.model_radio1 / 100f);
            Model.GetComponent<BoxCollider>().center = BoxPosition / (SpiritInfo.model_radio1 / 100f);






            // The loaded model is delivered to CreateMode, which parents it under Model.
            DisplayCreater.CreateGuard(new GuardVo { guardID = (int)NowSpirit, SysSpiritvo = SpiritInfo, ModelLoadCallBack = CreateMode }, false);
            SetButton();
            updateNextAndLast();


        }

        /// <summary>
        /// Position is 1-based and must not exceed ItemList.Count; 0 leaves the selection
        /// unchanged.
        /// </summary>
        public void SelectNowSpirit(byte grade)
        {
            if (grade == 0)
            {

            }
            else
            {
                OnStateChange(ItemList[grade - 1], grade);
                // Setting the item's UIToggle highlights it in the grid, which a click would
                // otherwise do by itself.
                ItemList[grade - 1].GetComponent<UIToggle>().value = true;
                NowGrade = grade;
            }
        }

        private void OnNextClick(GameObject go)
        {
            // Moving forward always leaves a previous item, so Last is shown first.
            LastOne.SetActive(true);
            if (NowGrade == 10)
            {

            }
            else
            {
                NowGrade++;
                SelectNowSpirit(NowGrade);
                // Next is hidden after SelectNowSpirit, because SetButton inside it may have shown
                // Next again.
                if (NowGrade == 10)
                {
                    NextOne.SetActive(false);
                }
                SetScrollView();
            }
        }

        /// <summary>
        /// Mirror of OnNextClick: Next is shown first, and Last is hidden after selecting if the
        /// new position is 1.
        /// </summary>
        private void OnLastClick(GameObject go)
        {
            NextOne.SetActive(true);
            if (NowGrade == 1)
            {

            }
            else
            {
                NowGrade--;
                SelectNowSpirit(NowGrade);
                if (NowGrade == 1)
                {
                    LastOne.SetActive(false);
                }
                SetScrollView();
            }
            
        }

        /// <summary>
        /// Only hides arrows at the ends; showing them again is left to the click handlers and
        /// SetButton.
        /// </summary>
        private void updateNextAndLast()
        {
            if (NowGrade == 1)
            {
                LastOne.SetActive(false);
            }
            if (NowGrade == 10)
            {
                NextOne.SetActive(false);
            }
        }

        /// <summary>
        /// Springs the grid panel toward the selection in steps of 84 per item: positions up to 3
        /// use y -155, positions 4 to 6 use -155 + 84 * (NowGrade - 3), position 5 giving 13, and
        /// positions from 7 use 285.
        /// </summary>
        private void SetScrollView()
        {
            if (copydetailViews != null && copydetailViews.panel != null)
            {
                if (NowGrade > 3 && NowGrade < 7)
                {
                    Vector3 pos = new Vector3(-38, -155 + 84 * (NowGrade - 3), 0);
                    SpringPanel.Begin(copydetailViews.panel.cachedGameObject, pos, 8f);
                }
                else if (NowGrade <= 3)
                {
                    Vector3 pos = new Vector3(-38, -155, 0);
                    SpringPanel.Begin(copydetailViews.panel.cachedGameObject, pos, 8f);
                }
                else
                {
                    Vector3 pos = new Vector3(-38, 285, 0);
                    SpringPanel.Begin(copydetailViews.panel.cachedGameObject, pos, 8f);
                }
            }
            
        }

        /// <summary>
        /// The model is not part of the view's prefab tree, so it is destroyed here.
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            base.HandleBeforeCloseView();

            if (curMode != null)
            {
                Object.Destroy(curMode);
            }
        }


        /// <summary>
        /// Called with the loaded model; replaces the current one, or discards the new one if the
        /// view closed meanwhile.
        /// </summary>
        private void CreateMode(BaseDisplay display)
        {
            if (curMode != null)
            {
                Object.Destroy(curMode);
            }

            // Without this check a model arriving after close would be parented under a closed
            // view and never destroyed.
            if (!IsOpened)
            {
                Object.Destroy(display.GoBase);
                return;
            }

            curMode = display.GoBase;
            curMode.transform.parent = Model.transform;
            curMode.transform.localPosition = Vector3.zero;
            // Scale 100 is the model's base scale; the config ratio is already applied to the
            // parent Model in OnStateChange.
            curMode.transform.localScale = Vector3.one * 100;
            curMode.transform.localRotation = Quaternion.AngleAxis(180, Vector3.up);
            // The model's own collider is disabled so only the container's BoxCollider, sized in
            // OnStateChange, receives input.
            if (curMode.GetComponent<Collider>() != null)
            {
                curMode.GetComponent<Collider>().enabled = false;
            }
            NGUITools.SetLayer(curMode, LayerMask.NameToLayer("Mode"));

            Model.SetActive(true);
            // SpinWithMouse rotates whatever target it holds, so it is pointed at the new model
            // each time.
            spin.target = curMode.transform;
        }


        public override void Destroy()
        {
            base.Destroy();
            if (curMode != null)
            {
                Object.Destroy(curMode);
            }
        }

        /// <summary>
        /// Runs every frame: while auto is on it shows Stop and sends one request per arming; while
        /// off it keeps the manual button enabled and shows the Auto button.
        /// </summary>
        public override void Update()
        {
            if (isAutoTrain)
            {
                btn_StopTrain.SetActive(true);
                btn_AutoTrain.SetActive(false);
                // If the flag was armed before auto began, the first request goes out on the next
                // frame; after that each code-3 update re-arms it 0.2 seconds later.
                if (is_SendTrain)
                {
                    is_SendTrain = false;
                    Singleton<SpiritControl>.Instance.TrainUp(Train_AutoBuy.value);
                }
            }
            else
            {
                btn_Train.isEnabled = true;
                btn_StopTrain.SetActive(false);
                btn_AutoTrain.SetActive(true);
            }

            if (isAutoBreak)
            {
                btn_StopBreak.SetActive(true);
                btn_AutoBreak.SetActive(false);
                if (is_SendBreak)
                {
                    is_SendBreak = false;
                    Singleton<SpiritControl>.Instance.Break(Break_AutoBuy.value);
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
        /// Builds a property-to-value map from rows where element 0 is the property id and element
        /// 2 its value, then shows the combat power GoodsConst.FightAwakePoint computes from it;
        /// Dictionary.Add throws if two rows share a property id.
        /// </summary>
        private void InitAttr(uint[][] tem)
        {
            var arr = new Dictionary<PropertyConst, int>();
            for (int i = 0, length = tem.Length; i < length; i++)
            {
                var temp = tem[i];
                arr.Add((PropertyConst)temp[0], (int)temp[2]);
            }

            power.text = GoodsConst.FightAwakePoint(arr,false).ToString();
        }

        /// <summary>
        /// Shows one of two confirm texts depending on whether the selected spirit is the one
        /// currently following; both confirm into SendFoloow.
        /// </summary>
        private void FollowClick(GameObject go)
        {
            if (Singleton<SpiritMode>.Instance.NowFollow != NowSpirit)
            {
                ConfirmMgr.Instance.ShowCommonAlert2(LanguageManager.GetWord("SpiritView_100"), 
                    "OK_CANCEL", SendFoloow);
            }
            else
            {
                ConfirmMgr.Instance.ShowCommonAlert2(LanguageManager.GetWord("SpiritView_200"), 
                    "OK_CANCEL", SendFoloow);
            }


        }

        /// <summary>
        /// Sends the selected id to start following, or 0 to stop when the selected spirit already
        /// follows.
        /// </summary>
        private void SendFoloow()
        {
            if (Singleton<SpiritMode>.Instance.NowFollow != NowSpirit)
            {
                Singleton<SpiritControl>.Instance.Follow(NowSpirit);
            }
            else
            {
                Singleton<SpiritControl>.Instance.Follow(0);
            }
        }

        /// <summary>
        /// Sets the follow button text and enabled state and the Next arrow; an unowned selection
        /// disables Follow, shows a reason in txt, and hides Next so forward navigation stops at
        /// it.
        /// </summary>
        public void SetButton()
        {

            // NowFollow 0 means no spirit follows, which selects a different button text.
            if (Singleton<SpiritMode>.Instance.NowFollow != 0)
            {
                if (NowSpirit == Singleton<SpiritMode>.Instance.NowFollow)
                {
                    hh.text = LanguageManager.GetWord("SpiritView_300");
                    btn_Follow.isEnabled = true;
                    NextOne.SetActive(true);
                }
                else
                {
                    hh.text = LanguageManager.GetWord("SpiritView_400");
                    btn_Follow.isEnabled = true;
                    NextOne.SetActive(true);
                }

                if (!Singleton<SpiritMode>.Instance.Infomaction.ids.Contains(NowSpirit))
                {
                    NextOne.SetActive(false);      //按钮开关
                    btn_Follow.isEnabled = false;
                    txt.text = LanguageManager.GetWord("SpiritView_500");
                }
            }
            else
            {
                if (!Singleton<SpiritMode>.Instance.Infomaction.ids.Contains(NowSpirit))
                {
                    NextOne.SetActive(false);
                    btn_Follow.isEnabled = false;
                    txt.text = LanguageManager.GetWord("SpiritView_600");
                }
                else
                {
                    NextOne.SetActive(true);
                    hh.text = LanguageManager.GetWord("SpiritView_700");
                    btn_Follow.isEnabled = true;
                }
            }
        }


        /// <summary>
        /// With enough items it sends TrainUp at once; when short without auto-buy it opens the
        /// get-item guide; when auto-buy is on it opens the auto-buy view and sends TrainUp from
        /// that view's callback.
        /// </summary>
        private void OnbtnTrainClick(GameObject go)
        {
            var gooddata = Singleton<MallMode>.Instance.GetPLimitgoods(1, UseGoodsID);
            if (TrainCount)
            {
                Singleton<SpiritControl>.Instance.TrainUp(Train_AutoBuy.value);
            }
            else
            {
                // The bag count is read again here against UseCount, which comes from the last
                // InitTrain or InitBreak rather than from TrainCount.
                if (Singleton<Role.GoodsMode>.Instance.getGoodsCountInBag(UseGoodsID, -1) < UseCount && !Train_AutoBuy.value)
                {
                    Singleton<GoodsGuideToGetView>.Instance.OpenTheView(UseGoodsID, true);


                    return;
                }
                else
                {
                    if (Train_AutoBuy.value)
                    {

                        Singleton<MallMode>.Instance.ShowAutoBuyView(UseGoodsID, "FightAwakeView" + UseGoodsID, false, delegate
                        {
                            Singleton<SpiritControl>.Instance.TrainUp(Train_AutoBuy.value);

                        });
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Same decision path as OnbtnTrainClick, using BreakCount and the break auto-buy toggle
        /// and sending Break.
        /// </summary>
        private void OnbtnBreakClick(GameObject go)
        {


            var gooddata = Singleton<MallMode>.Instance.GetPLimitgoods(1,UseGoodsID);
            if (BreakCount)
            {
                Singleton<SpiritControl>.Instance.Break(Break_AutoBuy.value);
            }
            else
            {


                if (Singleton<Role.GoodsMode>.Instance.getGoodsCountInBag(UseGoodsID, -1) < UseCount && !Break_AutoBuy.value)
                {
                    Singleton<GoodsGuideToGetView>.Instance.OpenTheView(UseGoodsID, true);


                    return;
                }
                else
                {
                    if (Break_AutoBuy.value)
                    {
                        Singleton<MallMode>.Instance.ShowAutoBuyView(UseGoodsID, "FightAwakeView" + UseGoodsID, false, delegate
                        {
                            Singleton<SpiritControl>.Instance.Break(Break_AutoBuy.value);

                        });
                        return;
                    }

                }
            }
        }

        /// <summary>
        /// Starting auto does not send anything itself; it sets the flag and disables the manual
        /// button, and Update sends once the send flag is armed.
        /// </summary>
        private void OnbtnAutoTrainClick(GameObject go)
        {
            var gooddata = Singleton<MallMode>.Instance.GetPLimitgoods(1, UseGoodsID);
            if (TrainCount)
            {
                isAutoTrain = true;
                btn_Train.isEnabled = false;
            }
            else
            {
                if (Singleton<Role.GoodsMode>.Instance.getGoodsCountInBag(UseGoodsID, -1) < UseCount && !Train_AutoBuy.value)
                {
                    isAutoTrain = false;
                    Singleton<GoodsGuideToGetView>.Instance.OpenTheView(UseGoodsID, true);

                    return;
                }
                else
                {
                    // When short with auto-buy on, the loop starts only from the auto-buy view's
                    // callback.
                    if (Train_AutoBuy.value)
                    {
                        Singleton<MallMode>.Instance.ShowAutoBuyView(UseGoodsID, "FightAwakeView" + UseGoodsID, false, delegate
                        {
                            btn_Train.isEnabled = false;
                            isAutoTrain = true;

                        });

                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Same decision path as OnbtnAutoTrainClick for breakthrough.
        /// </summary>
        private void OnbtnAutoBreakClick(GameObject go)
        {



            var gooddata = Singleton<MallMode>.Instance.GetPLimitgoods(1, UseGoodsID);
            if (BreakCount)
            {
                btn_Break.isEnabled = false;
                isAutoBreak = true;
            }
            else
            {
                if (Singleton<Role.GoodsMode>.Instance.getGoodsCountInBag(UseGoodsID, -1) < UseCount && !Break_AutoBuy.value)
                {
                    isAutoBreak = false;
                    Singleton<GoodsGuideToGetView>.Instance.OpenTheView(UseGoodsID, true);
                    return;


                }
                else
                {
                    if (Break_AutoBuy.value)
                    {
                        Singleton<MallMode>.Instance.ShowAutoBuyView(UseGoodsID,"FightAwakeView"+UseGoodsID, false, delegate
                        {
                            btn_Break.isEnabled = false;
                            isAutoBreak = true;

                        });
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Clearing the flag is enough to stop the loop; the button swap is done here as well so it
        /// takes effect before the next Update.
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
        /// Adds one floating message under MessageInfo; calls made while the view is closed are
        /// dropped.
        /// </summary>
        public void ChangeMessage(byte type, byte times, uint add)
        {
            if (IsOpened)
            {
                var go = NGUITools.AddChild(MessageInfo, item.gameObject);
                string info = SetMessage(type, times, add);
                go.GetComponent<FightAwakeMessageView>().SetInfo(info);
                go.GetComponent<FightAwakeMessageView>().SetInfoType(times);
                go.SetActive(true);
            }
        }

        /// <summary>
        /// Types 1 and 2 each use their own language keys, with a single-time text for times 1 and
        /// a multi-time text that includes the count for times above 1; times 0 or any other type
        /// gives an empty string.
        /// </summary>
        private string SetMessage(byte types, byte times, uint add)
        {
            string result = string.Empty;
            if (types == 1)
            {
                if (times == 1)
                {
                    result = LanguageManager.GetWord("SpiritView_800") + add + LanguageManager.GetWord("SpiritView_900");
                }

                else if (times > 1)
                {
                    // Example: types 1, times 3, add 50 concatenates word 1000, "3", word 1100,
                    // "50", word 1200.
                    result = LanguageManager.GetWord("SpiritView_1000") +  times + LanguageManager.GetWord("SpiritView_1100") + add +
                             LanguageManager.GetWord("SpiritView_1200");
                }


            }
            else if (types == 2)
            {

                if (times == 1)
                {
                    result = LanguageManager.GetWord("SpiritView_1300") + add + LanguageManager.GetWord("SpiritView_1400");
                }

                else if (times > 1)
                {
                    result = LanguageManager.GetWord("SpiritView_1500") +times + LanguageManager.GetWord("SpiritView_1600") + add +
                             LanguageManager.GetWord("SpiritView_1700");
                }
            }
            return result;
        }

        /// <summary>
        /// The first num stars get sprite "star07" and the rest "star03"; num 4 lights indices 0 to
        /// 3, and num must stay between 0 and 10.
        /// </summary>
        public void SetStars(int num)
        {
            if (num == 0)
            {
                foreach (var star in stars)
                {
                    star.spriteName = "star03";
                }
                return;
            }

            foreach (var star in stars)
            {
                star.spriteName = "star03";
            }

            for (int i = 0; i < num; i++)
            {
                stars[i].spriteName = "star07";
            }

        }

        /// <summary>
        /// Panel for an unowned spirit: attribute lines from star_att[1], a fixed item icon shown
        /// gray, a full slider with a fixed text, and power from star_att[0].
        /// </summary>
        private void InitOutLine(SysSpiritBreak info)
        {
            var list = info.star_att[1];
            var attrText = string.Empty;
            foreach (var item in list)
            {
                attrText += VoUtils.GetAttrStr2(item) + "\n";
            }
            atta.text = attrText;

            S_Item.setGoods(100100, 0);
            S_Item.updateGoodsSprite(true);
            var icon = NGUITools.FindInChild<UISprite>(S_Item.gameObject, "icon");
            icon.IsGray = true;

            Show_sli.value = 1;
            S_sli_value.text = LanguageManager.GetWord("SpiritView_1800");
            InitAttr(info.star_att[0]);
        }

        /// <summary>
        /// Panel for an owned spirit that is not being trained: attributes and power both come from
        /// star_att[9] and all ten stars are lit.
        /// </summary>
        private void InitFull(SysSpiritBreak info)
        {
            var list = info.star_att[9];
            var attrText = string.Empty;
            foreach (var item in list)
            {
                attrText += VoUtils.GetAttrStr2(item) + "\n";
            }
            atta.text = attrText;
            InitAttr(info.star_att[9]);
            SetStars(10);
        }

        public void SetItem(byte types, byte starNum, byte grade)
        {
        }

        /// <summary>
        /// Draws the train panel for one star and grade: stars, exp bar, cost item, attribute lines
        /// for that star and combat power, then arms the next auto-train send 0.2 seconds later.
        /// </summary>
        public void InitTrain(byte starNum, byte grade, uint starExp)
        {
            SetStars(starNum);
            var SpiritstarInfo = BaseDataMgr.instance.GetSpiritStarInfo(starNum, grade);
            var spiritbreakInfo = BaseDataMgr.instance.GetDataById<SysSpiritBreak>(grade);

            // Example: starExp 30 with a star exp of 120 gives a fill of 0.25 and the text
            // "30/120".
            Train_sli.value = ((float)starExp) / SpiritstarInfo.exp;
            T_sli_value.text = starExp + "/" + SpiritstarInfo.exp;

            // These overwrite the cost used by all four button handlers, so the panel drawn last
            // decides what they check.
            UseGoodsID = SpiritstarInfo.cost[0];
            UseCount = (int)SpiritstarInfo.cost[1];
            int temNum = Singleton<Role.GoodsMode>.Instance.getGoodsCountInBag(SpiritstarInfo.cost[0], -1);
            T_Item.setGoods(SpiritstarInfo.cost[0], 0);
            T_Item.updateGoodsSprite(true);

            // star_att is indexed by star count, so it needs rows 0 to 9 for stars below 10.
            var list = spiritbreakInfo.star_att[starNum];
            var attrText = string.Empty;
            foreach (var item in list)
            {
                attrText += VoUtils.GetAttrStr2(item) + "\n";
            }
            atta.text = attrText;
            InitAttr(spiritbreakInfo.star_att[starNum]);
            // The delay keeps an auto loop from sending in the same frame as the redraw that
            // answered the previous request.
            vp_Timer.In(0.2f, delegate
            {
                is_SendTrain = true;
            });
        }

        /// <summary>
        /// Draws the breakthrough panel: exp bar against lvup[2][0], cost item with its counter and
        /// BreakCount, and the final-star attribute lines, then arms the next auto-break send.
        /// </summary>
        public void InitBreak(byte grade, uint gradeExp)
        {
            var spiritbreakInfo = BaseDataMgr.instance.GetDataById<SysSpiritBreak>(grade);
            // Example: gradeExp 40 against a target of 200 gives a fill of 0.2 and "40/200".
            Break_sli.value = ((float)gradeExp) / spiritbreakInfo.lvup[2][0];
            B_sli_value.text = gradeExp + "/" + spiritbreakInfo.lvup[2][0];

            UseGoodsID = spiritbreakInfo.cost[0];
            UseCount = (int)spiritbreakInfo.cost[1];
            int temNum = Singleton<Role.GoodsMode>.Instance.getGoodsCountInBag(spiritbreakInfo.cost[0], -1);
            B_Item.setGoods(spiritbreakInfo.cost[0], 0);
            B_Item.updateGoodsSprite(true);

            B_num.text = temNum + "/" + spiritbreakInfo.cost[1];
            BreakCount = temNum >= (spiritbreakInfo.cost[1]);
            if (temNum >= spiritbreakInfo.cost[1])
            {
                BreakCount = true;
                B_num.color = Color.white;
            }
            else
            {
                BreakCount = false;
                B_num.color = Color.red;
            }

            var list = spiritbreakInfo.star_att[9];
            var attrText = string.Empty;
            foreach (var item in list)
            {
                attrText += VoUtils.GetAttrStr2(item) + "\n";
            }
            atta.text = attrText;
            vp_Timer.In(0.2f, delegate 
            {
                is_SendBreak = true;
            });
        }

        public void OpenBreak()
        {
            BreakObj.SetActive(true);
            TrainObj.SetActive(false);
        }

        private void SetValue(float num1, float num2)
        {
        }

        /// <summary>
        /// Chooses the right panel from the player's state: an owned spirit tied to the current
        /// grade below 10 gets Train, or Break at 10 stars; any other owned spirit gets Full; an
        /// unowned one gets the outline.
        /// </summary>
        public void InitPanel(ElfInfoMsg_114_1 info, uint SpiritId)
        {
            // Both auto loops stop on every selection so no request is sent for a panel the player
            // has left.
            isAutoBreak = false;
            isAutoTrain = false;

            // The break row is looked up by the player's current grade, not by the selected
            // spirit; its spirit_id decides which spirit is trainable.
            var spiritbreakInfo = BaseDataMgr.instance.GetDataById<SysSpiritBreak>(info.grade);
            if (info.ids.Contains(SpiritId))			//如果包含这个精灵
            {
                // Any other owned spirit, or every spirit once grade reaches 10, falls through to
                // the Full panel.
                if (spiritbreakInfo.spirit_id == SpiritId && info.grade < 10)
                {
                    if (info.star >= 10)		//精灵满星
                    {
                        FullObj.SetActive(false);
                        NotFullObj.SetActive(false);
                        TrainObj.SetActive(false);
                        BreakObj.SetActive(true);


                        // InitBreak does not set combat power, so power is set here from the
                        // final-star row first.
                        InitAttr(spiritbreakInfo.star_att[9]);
                        InitBreak(info.grade, info.gradeExp);
                    }
                    else
                    {
                        FullObj.SetActive(false);
                        NotFullObj.SetActive(false);
                        TrainObj.SetActive(true);
                        BreakObj.SetActive(false);

                        InitTrain(info.star, info.grade,info.starExp);
                    }
                }
                else
                {

                    TrainObj.SetActive(false);
                    BreakObj.SetActive(false);
                    FullObj.SetActive(true);
                    NotFullObj.SetActive(false);

                    InitFull(spiritbreakInfo);
                }
            }
            else //未拥有的情况
            {
                TrainObj.SetActive(false);
                BreakObj.SetActive(false);
                FullObj.SetActive(false);
                NotFullObj.SetActive(true);

                // GetSpirit returns the break row for this spirit, which InitOutLine reads for
                // attributes and power.
                var sysspiritInfo = BaseDataMgr.instance.GetSpirit(SpiritId);
                InitOutLine(sysspiritInfo);
            }
        }
    }
}
