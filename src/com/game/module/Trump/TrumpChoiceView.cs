/*
 * Lets the player choose which trumps go into battle: one pet held in fightPetId, plus further
 * trumps in fightIdList that fill the four slot nodes in order. Init binds the UI nodes and
 * handlers. show stores the entry type and callback, then opens the view. After the view opens,
 * and whenever TrumpChoiceMode raises dataUpdated, updateToggle and updateFightTrumps rebuild the
 * lists and slots from that selection. List clicks and slot clicks change the selection and then
 * redraw. The pet model loads asynchronously through loadTrumpModel, onTrumpModelLoadBack and
 * setModel, and the confirm button ends in the stored callback.
 */
using System.Collections.Generic;
using UnityEngine;
using com.game;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.Public.Message;
using com.game.Public.UICommon;
using com.game.vo;
using com.elrinia.bases.display;
using com.elrinia.bases.display.character;
using Com.Game.Module.Manager;
using Com.Game.Module.Tips;
using com.game.module.test;
using com.game.sound;
using com.game.module.map;
using com.game.module.Guide;
using Assets.Scripts.com.game.module.Tips;
using com.game.module.loading;
namespace Com.Game.Module.Trump
{
    class TrumpChoiceView : BaseView<TrumpChoiceView>
    {
        /// <summary>
        /// Takes no arguments; ConfirmStart invokes it once the selection has passed its checks.
        /// </summary>
        public delegate void CallBack();//回调函数

        /// <summary>
        /// 出战的法宝类型 
        /// </summary>
        public TrumpChoiceType type;
        private TrumpSuitTips suitTips;
        private TrumpTotalAttrTips totalAttrTips;
        /// <summary>
        /// Matches the four slot nodes yulan/1 to yulan/4 that Init adds to FightTrumpObjs.
        /// </summary>
        public const int FIGHT_TRUMP_MAX = 4;

        public Button CloseButton;
        /// <summary>
        /// current is null until updateToggle first runs, so a first call for either toggle always
        /// passes its current != t test.
        /// </summary>
        private UIToggle current, all, cz;
        private UIGrid gridLingbao;
        private UIGrid gridFabao;
        private UIGrid gridFabaoRent;
        private UILabel txtFightVaule;
        private Button btnPrevView;
        public Button btnFight;

        public Button btnGuideFabao;

        /// <summary>
        /// Each pool starts with the template item from the prefab at index 0; SetTrumpInfo clones
        /// that template for any further entries.
        /// </summary>
        private List<GameObject> LingbaoObjs;//仙宠
        private List<GameObject> FabaoObjs;//法宝
        private List<GameObject> FabaoRentObjs;//他人的法宝

        private GameObject LingbaoPanel;
        private GameObject FabaoPanel;
        private GameObject FabaoRentPanel;

        //仙宠模型相关
        private GameObject modelContianer;
        private SpinWithMouse modelSpin;

        private GameObject noneRentTrumpObj;//未租借法宝
        private GameObject noneTrumpObj;//无法宝

        /// <summary>
        /// The slot nodes are named "1" to "4"; onFightTrumpClick turns each name back into an
        /// index into fightIdList.
        /// </summary>
        private List<GameObject> FightTrumpObjs;//出战法宝

        private GameObject fightLingbaoObj;//仙宠icon

        private List<GameObject> TrumpSuitObjs;

        /// <summary>
        /// Order matters: entry i is drawn in slot i by updateFightTrumps.
        /// </summary>
        private List<uint> fightIdList;//出战id
        /// <summary>
        /// Zero means no pet is selected; updateFightTrumps, ShowModelInfo and onStartClick all
        /// test it against zero.
        /// </summary>
        private uint fightPetId;//出战的仙宠Id

        /// <summary>
        /// setActiveListId will not make an id in this list the pet.
        /// </summary>
        private List<uint> deadIdList = new List<uint>();//全部死亡的法宝Id

        /// <summary>
        /// Indexed by suit button name minus one, in onSuitPress and onSuitClick.
        /// </summary>
        private List<SysTrumpSuit> suits;//出战的套装列表
        private UIAtlas propAtlas;
        private UIAtlas skillAtlas;
        public CallBack callBack;
        private PetDisplay petDisplay;
        /// <summary>
        /// Set by ShowModelInfo before each loadTrumpModel call; setModel also reads its
        /// SysTrump.model_radio2 to scale the model.
        /// </summary>
        private TrumpVo trumpModelVo;
        /// <summary>
        /// Id of the model that is loaded or loading, or 0 for none; loadTrumpModel uses it to skip
        /// a reload of the same pet.
        /// </summary>
        private uint curTrumpId;
        public override string url
        {
            get
            {
                return "UI/Trump/TrumpChoice.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }
        public override ViewType viewType
        {
            get
            {
                return ViewType.CityView;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        public override bool IsFullUI
        {
            get
            {
                return true;
            }
        }

        public override bool waiting
        {
            get
            {
                return true;
            }
        }


        /// <summary>
        /// Runs once to bind nodes. The lists must exist before the template items are added to
        /// them. initLanguage runs last and reads type, so the button text follows whatever type
        /// holds at this point.
        /// </summary>
        protected override void Init()
        {
            LingbaoObjs = new List<GameObject>();
            FabaoObjs = new List<GameObject>();
            FabaoRentObjs = new List<GameObject>();
            FightTrumpObjs = new List<GameObject>();
            TrumpSuitObjs = new List<GameObject>();
            fightIdList = new List<uint>();
            suits = new List<SysTrumpSuit>();

            // Hover tips for the suit buttons, shown and hidden by onSuitPress.
            suitTips = new TrumpSuitTips(NGUITools.FindChild(gameObject, "tipsTaozhuang"));
            // The shared TrumpSuitView takes the suitView child as its root, so that view lives
            // inside this hierarchy and starts hidden.
            Singleton<TrumpSuitView>.Instance.gameObject = FindChild("suitView");
            Singleton<TrumpSuitView>.Instance.gameObject.SetActive(false);

            all = NGUITools.FindInChild<UIToggle>(gameObject, "function/btn_menu_1");
            cz = NGUITools.FindInChild<UIToggle>(gameObject, "function/btn_menu_2");

            // Both toggles share one handler, which reads UIToggle.current to tell which toggle
            // fired.
            all.onStateChange = OnToggleChange;
            cz.onStateChange = OnToggleChange;

            CloseButton = NGUITools.FindInChild<Button>(gameObject, "xianchong/btn_close");
            CloseButton.onClick = OnCloseClick;

            LingbaoPanel = NGUITools.FindChild(gameObject, "xianchong/xinxi/lingbao");
            gridLingbao = NGUITools.FindInChild<UIGrid>(gameObject, "xianchong/xinxi/lingbao/ScrolView/grid");
            // This first item is the template that SetTrumpInfo clones when the list needs more
            // entries.
            LingbaoObjs.Add(NGUITools.FindChild(gameObject, "xianchong/xinxi/lingbao/ScrolView/grid/item"));
            UIScrollView grid_lingbao = FindInChild<UIScrollView>("xianchong/xinxi/lingbao/ScrolView");
            // Resets the scroll view each time the grid repositions, so a rebuilt list starts from
            // its beginning.
            gridLingbao.onReposition += grid_lingbao.ResetPosition;

            //模型展示
            modelSpin = NGUITools.FindInChild<SpinWithMouse>(gameObject, "xianchong/xinxi/lingbao_info/juesebg");
            modelContianer = NGUITools.FindChild(gameObject, "xianchong/xinxi/lingbao_info/modelContianer");

            FabaoPanel = NGUITools.FindChild(gameObject, "xianchong/xinxi/fabao");
            gridFabao = NGUITools.FindInChild<UIGrid>(gameObject, "xianchong/xinxi/fabao/ScrolView/grid");
            FabaoObjs.Add(NGUITools.FindChild(gameObject, "xianchong/xinxi/fabao/ScrolView/grid/item"));
            UIScrollView grid_fabao = FindInChild<UIScrollView>("xianchong/xinxi/fabao/ScrolView");
            gridFabao.onReposition += grid_fabao.ResetPosition;

            FabaoRentPanel = NGUITools.FindChild(gameObject, "xianchong/xinxi/fabaorent");
            gridFabaoRent = NGUITools.FindInChild<UIGrid>(gameObject, "xianchong/xinxi/fabaorent/ScrolView/grid");
            FabaoRentObjs.Add(NGUITools.FindChild(gameObject, "xianchong/xinxi/fabaorent/ScrolView/grid/item"));
            UIScrollView grid_fabaoRent = FindInChild<UIScrollView>("xianchong/xinxi/fabaorent/ScrolView");
            gridFabaoRent.onReposition += grid_fabaoRent.ResetPosition;

            txtFightVaule = NGUITools.FindInChild<UILabel>(gameObject, "xianchong/yulan/zhanli");

            // Matches the layout of the "all" tab. current stays null here, so the first
            // updateToggle(all) still counts as a change.
            LingbaoPanel.SetActive(true);
            FabaoPanel.SetActive(true);
            FabaoRentPanel.SetActive(false);
            noneRentTrumpObj = NGUITools.FindChild(gameObject, "xianchong/xinxi/fabaorent/none");
            noneRentTrumpObj.SetActive(false);
            noneTrumpObj = NGUITools.FindChild(gameObject, "xianchong/xinxi/fabao/none");
            noneTrumpObj.SetActive(false);

            FightTrumpObjs.Add(NGUITools.FindChild(gameObject, "xianchong/yulan/1"));
            FightTrumpObjs.Add(NGUITools.FindChild(gameObject, "xianchong/yulan/2"));
            FightTrumpObjs.Add(NGUITools.FindChild(gameObject, "xianchong/yulan/3"));
            FightTrumpObjs.Add(NGUITools.FindChild(gameObject, "xianchong/yulan/4"));
            //激活名称
            activeName = NGUITools.FindChild(gameObject, "xianchong/xinxi/lingbao_info/name");
            activeName.SetActive(false);

            // Clicking a filled slot takes that trump out of the selection.
            for (int i = 0; i < FightTrumpObjs.Count; i++)
            {
                FightTrumpObjs[i].GetComponent<Button>().onClick = onFightTrumpClick;
            }

            // Suit buttons are named "1" to "3"; onSuitPress and onSuitClick turn the name into an
            // index into suits.
            TrumpSuitObjs.Add(NGUITools.FindChild(gameObject, "xianchong/xinxi/taozhuang/1"));
            TrumpSuitObjs.Add(NGUITools.FindChild(gameObject, "xianchong/xinxi/taozhuang/2"));
            TrumpSuitObjs.Add(NGUITools.FindChild(gameObject, "xianchong/xinxi/taozhuang/3"));

            for (int i = 0; i < TrumpSuitObjs.Count; i++)
            {
                Button btn = TrumpSuitObjs[i].GetComponent<Button>();
                btn.onPress = onSuitPress;
                btn.onClick = onSuitClick;
            }
            btnPrevView = NGUITools.FindInChild<Button>(gameObject, "xianchong/yulan/btn_yulan");
            btnPrevView.onClick = onTotalAttrClick;
            // Stays hidden until updateFightTrumps finds a pet or at least one selected trump.
            btnPrevView.SetActive(false);

            btnFight = NGUITools.FindInChild<Button>(gameObject, "xianchong/xinxi/btn_fight");
            btnFight.onClick = onStartClick;

            // Starting at 0 means the first loadTrumpModel call always creates a model.
            curTrumpId = 0;
            petDisplay = null;

            initLanguage();
        }

        /// <summary>
        /// trumpId only serves to skip a repeat load; the model itself is built from trumpModelVo,
        /// so the caller must set that field first. Any previous display is disposed before the new
        /// load. The load callback is attached before CreatePet so the finished load is not missed.
        /// </summary>
        private void loadTrumpModel(uint trumpId)
        {
            if (curTrumpId == trumpId)
            {
                return;
            }
            curTrumpId = trumpId;
            if (petDisplay != null)
            {
                petDisplay.Dispose();
                petDisplay = null;
            }
            trumpModelVo.ModelLoadCallBack += onTrumpModelLoadBack;
            petDisplay = PetDisplay.CreatePet(trumpModelVo);
        }

        /// <summary>
        /// Unhooks itself from the vo so a later load of the same vo does not call this handler
        /// again. If the view closed while the model was loading, the model is disposed instead of
        /// shown.
        /// </summary>
        private void onTrumpModelLoadBack(BaseDisplay go)
        {
            
            petDisplay = (PetDisplay)go;
            go.GetVo().ModelLoadCallBack -= onTrumpModelLoadBack;
            if (!IsOpened)
            {
                go.Dispose();
                return;
            }
            setModel();

        }

        /// <summary>
        /// Points the spin control at the model's first child so dragging turns it, then parents
        /// the model to the container. It is turned 180 degrees about the vertical axis and scaled
        /// evenly by model_radio2 (for example 1.5 gives 1.5, 1.5, 1.5). The model goes on the
        /// "Mode" layer, and its collider is switched off so raycasts pass through it.
        /// </summary>
        private void setModel()
        {
            modelSpin.target = petDisplay.GoBase.transform.GetChild(0);
            modelSpin.speed = 3f;


            petDisplay.GoBase.transform.parent = modelContianer.transform;
            petDisplay.GoBase.transform.localPosition = Vector3.zero;
            petDisplay.GoBase.transform.localRotation = Quaternion.AngleAxis(180, Vector3.up);
            petDisplay.GoBase.transform.localScale = new Vector3(trumpModelVo.SysTrump.model_radio2, trumpModelVo.SysTrump.model_radio2, trumpModelVo.SysTrump.model_radio2);
            NGUITools.SetLayer(petDisplay.GoBase, LayerMask.NameToLayer("Mode"));
            petDisplay.BoxCollider.enabled = false;
        }

        /// <summary>
        /// 根据入口情况修改描述
        /// </summary>
        private void initLanguage()
        {
            // These three entry types label the button with the generic OK word; every other type
            // gets the fight word.
            if (type == TrumpChoiceType.OnArenaDef || type == TrumpChoiceType.OnPvpDuel || type == TrumpChoiceType.OnTeamCopy)
            {
                btnFight.label.text = LanguageManager.GetWord("ConfirmView.Ok");
            }
            else
            {
                btnFight.label.text = LanguageManager.GetWord("TrumpChoiceView.Fight");
            }
        }

        /// <summary>
        /// 展示界面
        /// </summary>
        /// <param name="type">打开界面类型</param>
        /// <param name="callback">回调函数</param>
        public void show(TrumpChoiceType type, CallBack callback)
        {
            // Both fields are stored before OpenView so that the open and refresh code reads this
            // call's values.
            this.callBack = callback;
            this.type = type;
            OpenView();
        }

        /// <summary>
        /// 切换界面选项卡
        /// </summary>
        /// <param name="state"></param>
        void OnToggleChange(bool state)
        {
            // The handler runs when a toggle turns on or off; only turning on switches panels.
            if (state)
            {
                updateToggle(UIToggle.current);
            }
        }

        /// <summary>
        /// 切换显示
        /// </summary>
        /// <param name="t"></param>
        /// <param name="force"></param>
        void updateToggle(UIToggle t, bool force = false)
        {
            // force lets DataUpdated redraw the tab that is already showing. The "all" tab shows
            // the Lingbao and Fabao panels and rebuilds the lists. The cz tab only shows the rent
            // panel and rebuilds nothing.
            if ((t == all) && (force || (current != all)))
            {
                current = all;
                LingbaoPanel.SetActive(true);
                FabaoPanel.SetActive(true);
                FabaoRentPanel.SetActive(false);
                SetTrumpsInfo();
            }
            else if ((t == cz) && (force || (current != cz)))
            {
                current = cz;
                LingbaoPanel.SetActive(false);
                FabaoPanel.SetActive(false);
                FabaoRentPanel.SetActive(true);
            }
        }

        /// <summary>
        /// 设置法宝
        /// </summary>
        void SetTrumpsInfo(int petType = 0)
        {
            // Closes any running guide first. Every pooled item is hidden before the rebuild, so
            // entries left over from a longer earlier list stay hidden.
            if (Singleton<GuideModel>.Instance.IsShowGuide)
            {
                Singleton<GuideView>.Instance.CloseView();
            }
            clearTrumps();
            int myCount = 0;
            int lingbaoCount = 0;
            int count = 0;
            foreach (TrumpVo trumpInfo in Singleton<TrumpMode>.Instance.AllTrumps)
            {
                // Every trump from TrumpMode goes into the Lingbao list at the next index, marked
                // as owned.
                SetTrumpInfo(LingbaoObjs, gridLingbao, trumpInfo.pTrump, count,trumpInfo.SysTrump.title, true);
                count++;
            }
            noneTrumpObj.SetActive(lingbaoCount <= 0);
            gridLingbao.Reposition();
            gridFabao.Reposition();

            
        }

        /// <summary>
        /// Skipped while a guide is already showing or a scene change is under way.
        /// </summary>
        void CheckShowGuide()
        {
            if (Singleton<GuideModel>.Instance.IsShowGuide || Singleton<MapMode>.Instance.IsChangingScene)
            {
                return;
            }
            SetGuideFabao();
        }

        /// <summary>
        /// Clears btnGuideFabao and picks a new guide target. While fewer than five Fabao items
        /// have been counted, it uses the first Lingbao item if none has been shown yet, otherwise
        /// the first Fabao item.
        /// </summary>
        void SetGuideFabao()
        {
            btnGuideFabao = null;
            bool isHasShowLingbao = false;
            int fabaoNum = 0;
            Button firstLingbaoItem = null;
            Button firstFabaoItem = null;
            // Only scans when the Fabao pool holds fewer than ten objects.
            if (FabaoObjs.Count < 10)
            {
                for (int i = 0; i < FabaoObjs.Count; i++)
                {
                    if (FabaoObjs[i] != null && FabaoObjs[i].activeInHierarchy)
                    {
                        uint id = uint.Parse(FabaoObjs[i].name);
                        
                    }
                }
            }
            
            if (fabaoNum < 5)
            {
                if (!isHasShowLingbao && firstLingbaoItem != null)
                {
                    btnGuideFabao = firstLingbaoItem;
                }
                else
                {
                    btnGuideFabao = firstFabaoItem;
                }
            }
        }

        /// <summary>
        /// Fills entry num of a pool, reusing the pooled object when there is one and otherwise
        /// cloning the template at index 0. Callers must fill indices in order from 0: a clone is
        /// appended at Count, so TrumpObjs[num] only exists when Count equals num.
        /// </summary>
        private void SetTrumpInfo(List<GameObject> TrumpObjs, UIGrid grid, PCustomDataType.PTrump trump, int num, int title, bool own)
        {
            SysTrumpVo trumpData = BaseDataMgr.instance.GetDataById<SysTrumpVo>(trump.trumpId);
            if (TrumpObjs.Count > num)
            {
                TrumpObjs[num].SetActive(true);
            }
            else
            {
                TrumpObjs.Add(NGUITools.AddChild(grid.gameObject, TrumpObjs[0]));
            }
            // The object name holds the trump's instance id; OnMyTrumpClick, ShowSelectIcon and
            // AutoSelectIdleFabao parse it back.
            TrumpObjs[num].name = trump.id.ToString();

            TrumpObjs[num].GetComponent<Button>().onClick = OnMyTrumpClick;
            Singleton<ItemManager>.Instance.InitItemByUId(TrumpObjs[num], trump.id,ItemType.Trump);
            setStars(TrumpObjs[num], 0);
            NGUITools.FindInChild<UILabel>(TrumpObjs[num], "lv/lv").text = "Lv." + trump.level.ToString();
            NGUITools.FindInChild<UISprite>(TrumpObjs[num], "five").spriteName = UIUtils.GetAttTypeImageName(trumpData.type);
            NGUITools.SetActive(NGUITools.FindInChild<UILabel>(TrumpObjs[num], "dead"), false);
            //添加点击事件
            SimpleRepeatButton rBtn = NGUITools.AddMissingComponent<SimpleRepeatButton>(TrumpObjs[num]);
            rBtn.onRelease = this.OnTrumpRelease;
            rBtn.onRepeatPress = this.OnTrumpRepeatePress;
            rBtn.SetData(trump);
            //是否是参战法宝
            bool isFight = false;
            //检查已装备的法宝
            for (int i = 0; i < fightIdList.Count; i++)
            {
                if (fightIdList[i] == trump.id)
                {
                    isFight = true;
                    break;
                }
            }

            //检查已出战的仙宠
            if (!isFight)
            {

                if (fightPetId == trump.id)
                {
                    isFight = true;
                }
            }

            setTrumpSelected(TrumpObjs[num], isFight);
        }

        /// <summary>
        /// Toggles one item. The pet check runs first: clicking the pet only clears it, and this
        /// handler never sets a new pet. An id already in the list is removed next. After that, an
        /// unowned trump is refused while a rented one is already chosen; for example, with rented
        /// R chosen, clicking unowned U shows the error and U is not added.
        /// </summary>
        void OnMyTrumpClick(GameObject obj)
        {
            int count = 0;
            uint id = uint.Parse(obj.name);
            //检查主宠
            if (fightPetId == id)
            {
                fightPetId = 0;
                setTrumpSelected(obj, false);
                updateFightTrumps();
                return;
            }

            //检查法宝
            count = 0;
            // Returning right after RemoveAt means the shifted indices are never read.
            for (; count < fightIdList.Count; count++)
            {
                if (fightIdList[count] == id)
                {
                    fightIdList.RemoveAt(count);
                    setTrumpSelected(obj, false);
                    updateRentTrumpsGray();
                    updateFightTrumps();
                    return;
                }
            }

            if (hadRentTrump() && Singleton<TrumpMode>.Instance.GetTrumpById(id) == null)
            {
                MessageManager.ShowError(LanguageManager.GetWord("TrumpChoiceView_200"));
                return;
            }

            if (hasSameTrumpFight(id, false))
            {
                MessageManager.ShowError(LanguageManager.GetWord("TrumpChoiceView_300"));
                return;
            }

            fightIdList.Add(id);
            setTrumpSelected(obj, true);
            updateRentTrumpsGray();
            updateFightTrumps();
            SetGuideFabao();
        }

        /// <summary>
        /// 更新租借法宝显示状态
        /// </summary>
        void updateRentTrumpsGray()
        {
            bool hasRentTrump = this.hadRentTrump();

            foreach (GameObject rentObj in FabaoRentObjs)
            {
                setIconGray(rentObj, hasRentTrump);
            }
        }

        /// <summary>
        /// Slot i shows fightIdList[i] while Count is above i. For example, with Count 2, slots 0
        /// and 1 are filled, and slots 2 and 3 get the empty icon and lose their repeat button, so
        /// a long press on an empty slot opens no tips.
        /// </summary>
        void updateFightTrumps()
        {
            bool isAttrFull = false;
            for (int i = 0; i < FightTrumpObjs.Count; i++)
            {
                NGUITools.FindChild(FightTrumpObjs[i], "stars").SetActive(fightIdList.Count > i);
                NGUITools.FindChild(FightTrumpObjs[i], "lv").SetActive(fightIdList.Count > i);
                NGUITools.FindChild(FightTrumpObjs[i], "five").SetActive(fightIdList.Count > i);

                if (fightIdList.Count <= i)
                {
                    Singleton<ItemManager>.Instance.InitItem(FightTrumpObjs[i], Singleton<ItemManager>.Instance.EMPTY_ICON, ItemType.Trump);
                    NGUITools.RemoveComponent<SimpleRepeatButton>(FightTrumpObjs[i]);
                }
                else
                {
                    Singleton<ItemManager>.Instance.InitItemByUId(FightTrumpObjs[i], fightIdList[i], ItemType.Trump);
                    // Tips are only hooked up for ids that TrumpChoiceMode can resolve.
                    TrumpVo slotVo = Singleton<TrumpChoiceMode>.Instance.getTrumpVoById(fightIdList[i]);
                    if (slotVo != null)
                    {
                        SimpleRepeatButton rBtn = NGUITools.AddMissingComponent<SimpleRepeatButton>(FightTrumpObjs[i]);
                        rBtn.onRelease = this.OnTrumpRelease;
                        rBtn.onRepeatPress = this.OnTrumpRepeatePress;
                        rBtn.SetData(slotVo.pTrump);
                    }
                }
            }
            // Reset on every redraw so the total does not build up; only the pet's fight value
            // goes into it.
            trumpTotalfight = 0;

            if (fightPetId > 0)
            {
                TrumpVo petVo = Singleton<TrumpChoiceMode>.Instance.getTrumpVoById(fightPetId);

                trumpTotalfight += petVo.fight;
            }

            txtFightVaule.text = trumpTotalfight.ToString();

            btnPrevView.SetActive(fightPetId > 0 || fightIdList.Count > 0);

            
            ShowModelInfo();
            updateSuits();
        }

        /// <summary>
        /// Tips open next to the pressed object's Button, using the data stored by SetData.
        /// </summary>
        private void OnTrumpRepeatePress(GameObject go, object data)
        {
            Singleton<TipsManager>.Instance.openTrumpTips(data, go.GetComponent<Button>(), PopupRule.A_AutoRule);
        }

        private void OnTrumpRelease(GameObject go, object data)
        {
            Singleton<TrumpTipsView>.Instance.CloseView();
        }




        private GameObject activeName = null;
        /// <summary>
        /// With a pet, fills the name, type sprite, description and stars, then loads the model;
        /// loadTrumpModel does nothing if that pet is already shown. Without a pet, disposes the
        /// model and resets curTrumpId, so picking the same pet again reloads it.
        /// </summary>
        private void ShowModelInfo()
        {
            if (fightPetId > 0)
            {

                trumpModelVo = Singleton<TrumpMode>.Instance.GetTrumpById(fightPetId);
        
                activeName.SetActive(true);
                NGUITools.FindInChild<UILabel>(activeName, "name").text = trumpModelVo.Name;
                NGUITools.FindInChild<UISprite>(activeName, "five").spriteName = UIUtils.GetAttTypeImageName(trumpModelVo.SysTrump.type);
                NGUITools.FindInChild<UILabel>(activeName, "desc").text = TrumpLogic.GetPetTypeDesc(trumpModelVo.SysTrump.type);
                setStars(activeName, 0);
                loadTrumpModel(fightPetId);
            }
            else
            {
                activeName.SetActive(false);
                if (petDisplay != null)
                {
                    petDisplay.Dispose();
                    petDisplay = null;
                    curTrumpId = 0;
                }
            }
        }

        ulong trumpTotalfight = 0;


        void updateSuits()
        {
        }

        void onFightTrumpClick(GameObject go)
        {
            // Slot name "1" to "4" becomes index 0 to 3. Clicks on empty slots are ignored; for
            // example, name "3" with Count 2 gives index 2, which fails the test. The list items
            // are unselected before RemoveAt because the id is read from the list, and later slots
            // shift down one.
            int _index = int.Parse(go.name) - 1;
            if (_index < fightIdList.Count)
            {
                ShowSelectIcon(FabaoPanel, FabaoObjs, fightIdList[_index], false);
                ShowSelectIcon(FabaoRentPanel, FabaoRentObjs, fightIdList[_index], false);
                fightIdList.RemoveAt(_index);

                updateFightTrumps();
                updateRentTrumpsGray();
                updateSuits();
            }
        }

        /// <summary>
        /// Does nothing while the panel is hidden. Items are matched by comparing their name with
        /// the id as a string.
        /// </summary>
        void ShowSelectIcon(GameObject panelObj, List<GameObject> trumpObj, uint id, bool value)
        {
            if (!panelObj.active)
                return;
            for (int i = 0; i < trumpObj.Count; i++)
            {
                if (trumpObj[i].name == id.ToString())
                {
                    setTrumpSelected(trumpObj[i], value);
                }
            }
        }

        /// <summary>
        /// Clears the pet and un-grays every Lingbao item before redrawing.
        /// </summary>
        void onFightLingbaoClick(GameObject go)
        {
            ShowSelectIcon(LingbaoPanel, LingbaoObjs, fightPetId, false);
            fightPetId = 0;
            for (int i = 0; i < LingbaoObjs.Count; i++)
            {
                setIconGray(LingbaoObjs[i], false);
            }
            updateFightTrumps();
            updateSuits();
        }

        /// <summary>
        /// On press, shows the tips for that suit, placed 75 units above the button's local y. On
        /// release, hides them.
        /// </summary>
        void onSuitPress(GameObject go, bool boo)
        {
            if (boo)
            {
                int _index = int.Parse(go.name) - 1;

                if (_index < suits.Count)
                {
                    suitTips.show(suits[_index]);
                    suitTips.gameObect.transform.localPosition = new Vector2(suitTips.gameObect.transform.localPosition.x, go.transform.localPosition.y + 75);
                }
            }
            else
            {
                suitTips.hide();
            }

        }

        /// <summary>
        /// Opens the full suit view only when the button's index is past the known suits. For
        /// example, with one suit, buttons 2 and 3 open it.
        /// </summary>
        void onSuitClick(GameObject go)
        {
            int _index = int.Parse(go.name) - 1;

            if (_index >= suits.Count)
            {
                Singleton<TrumpSuitView>.Instance.OpenView(suits);
            }
        }

        void onTotalAttrClick(GameObject go)
        {
            if (fightIdList.Count <= 0 && fightPetId == 0)
            {
                return;
            }
        }


        /// <summary>
        /// Stops with a message when trumps are chosen without a pet; an empty selection goes on to
        /// ConfirmStart.
        /// </summary>
        void onStartClick(GameObject go)
        {
            //是否有攻防类型的法宝
            if (fightIdList.Count > 0 && fightPetId == 0)
            {
                MessageManager.Show(LanguageManager.GetWord("TrumpChoiceView_500"));
                return;
            }
            ConfirmStart();
        }
        /// <summary>
        /// Sends each unselected Fabao item through OnMyTrumpClick, so the rent and duplicate rules
        /// still apply to each one.
        /// </summary>
        void AutoSelectIdleFabao()
        {
            for (int i = 0; i < FabaoObjs.Count; i++)
            {
                uint id = uint.Parse(FabaoObjs[i].name);
                if (!fightIdList.Contains(id))
                {
                    OnMyTrumpClick(FabaoObjs[i]);
                }
            }
        }
        /// <summary>
        /// The sound, callback and guide close only happen when a callback was given to show.
        /// </summary>
        void ConfirmStart()
        {
            if (callBack != null)
            {
                SoundMgr.Instance.PlayUIAudio("3011", 0, false);
                callBack();
                Singleton<GuideView>.Instance.CloseView();

            }
        }

        /// <summary>
        /// Selected items are also drawn gray.
        /// </summary>
        void setTrumpSelected(GameObject go, bool boo)
        {
            NGUITools.FindChild(go, "select").SetActive(boo);
            setIconGray(go, boo);
        }

        void setIconGray(GameObject go, bool boo)
        {
            NGUITools.SetSpriteGray(NGUITools.FindInChild<UISprite>(go, "icon"), boo);
        }

        /// <summary>
        /// Hides pooled items instead of destroying them, so SetTrumpInfo can reuse them.
        /// </summary>
        void clearTrumps()
        {

            for (int i = 0; i < LingbaoObjs.Count; i++)
            {
                LingbaoObjs[i].SetActive(false);
            }

            for (int i = 0; i < FabaoObjs.Count; i++)
            {
                FabaoObjs[i].SetActive(false);
            }
            for (int i = 0; i < FabaoRentObjs.Count; i++)
            {
                FabaoRentObjs[i].SetActive(false);
            }
        }

        void OnCloseClick(GameObject obj)
        {
            CloseView();
        }

        /// <summary>
        /// Draws the slots, power and model from whatever selection is held when the view opens.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            updateFightTrumps();
        }

        /// <summary>
        /// Closes the embedded suit view together with this one.
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            Singleton<TrumpSuitView>.Instance.CloseView();
        }

        /// <summary>
        /// Paired with CancelUpdateHandler, so only the open view receives TrumpChoiceMode updates.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<TrumpChoiceMode>.Instance.dataUpdated += DataUpdated;
        }
        public override void CancelUpdateHandler()
        {
            Singleton<TrumpChoiceMode>.Instance.dataUpdated -= DataUpdated;
        }

        /// <summary>
        /// Code 100 redraws the rent tab, but only while it is the tab being shown. A code equal to
        /// type's byte value forces a redraw of the current tab and the slots, and runs the guide
        /// check at level 9. The two tests are separate, so a type whose byte value is 100 triggers
        /// both.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            if (sender == Singleton<TrumpChoiceMode>.Instance)
            {
                if (code == 100)
                {
                    if (cz == current)
                    {
                        updateToggle(current, true);
                    }
                }
                if (code == (byte)type)
                {
                    updateToggle(current, true);
                    updateFightTrumps();
                    if (MeVo.instance.Level >= 9 && MeVo.instance.Level < 10)
                    {
                        if (!Singleton<MapMode>.Instance.IsChangingScene)
                        {
                            CheckShowGuide();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Ids that TrumpMode can resolve become the pet, and the last one not in deadIdList wins;
        /// all other ids go to the fight list in order. For example, [A owned, B, C] gives pet A
        /// and list [B, C]. If A is dead, no pet remains and the list is cleared as well.
        /// </summary>
        void setActiveListId(List<PCustomDataType.PActiveTrump> list)
        {
            fightPetId = 0;
            fightIdList.Clear();
            for (int i = 0; i < list.Count; i++)
            {
                TrumpVo pet = Singleton<TrumpMode>.Instance.GetTrumpById(list[i].id);

                if (pet != null)
                {
                    if (!deadIdList.Contains(list[i].id))
                        fightPetId = list[i].id;
                }
                else
                {
                    fightIdList.Add(list[i].id);
                }
            }
            if (fightPetId == 0)
            {
                fightIdList.Clear();
            }
        }

        /// <summary>
        /// Activates go and shows the first star children of its seven nodes stars/star0 to
        /// stars/star6; a star value of 0 hides all seven.
        /// </summary>
        void setStars(GameObject go, uint star)
        {
            go.SetActive(true);
            List<GameObject> starObjs = new List<GameObject>();
            for (int i = 0; i < 7; i++)
            {
                starObjs.Add(NGUITools.FindChild(go, "stars/star" + i));
            }
            for (int i = 0; i < starObjs.Count; i++)
            {
                starObjs[i].SetActive(i < star);
            }
        }

        /// <summary>
        /// The pet comes first, then the other trumps in slot order.
        /// </summary>
        List<uint> getTrumpAndPetIdList()
        {
            List<uint> list = new List<uint>();
            if (fightPetId > 0)
            {
                list.Add(fightPetId);
            }
            list.AddRange(fightIdList);
            return list;
        }

        /// <summary>
        /// True as soon as any selected id resolves to a rented PTrump in TrumpChoiceMode.
        /// </summary>
        bool hadRentTrump()
        {
            //是否有租借法宝
            for (int i = 0; i < fightIdList.Count; i++)
            {
                if (Singleton<TrumpChoiceMode>.Instance.getRentPTrumpById(fightIdList[i]) != null)
                {
                    return true;
                }
            }
            return false;
        }

        bool hasSameTrumpFight(uint id, bool isTrumpId = true)
        {
            return false;
        }

        /// <summary>
        /// 关闭
        /// </summary>
        public override void CloseView()
        {
            base.CloseView();
            

        }

        /// <summary>
        /// Empties the pools and the selection, then destroys the suit tips.
        /// </summary>
        public override void Destroy()
        {
            LingbaoObjs.Clear();
            FabaoObjs.Clear();
            FabaoRentObjs.Clear();
            FightTrumpObjs.Clear();
            TrumpSuitObjs.Clear();
            fightIdList.Clear();
            suits.Clear();
            suitTips.destroy();
        }
    }
}
