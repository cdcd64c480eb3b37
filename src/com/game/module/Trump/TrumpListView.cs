/*
 * Runs a screen that lists trump entries in a reused grid, shows the picked entry's model, skills,
 * stats and team slots, and lets two lineup sets be edited by drag and drop. Init binds the
 * widgets once. The top tabs then lead through updateToggle and SetTrumpsInfo to a rebuilt grid,
 * and on to showLeftPetInfo, which loads the model and starts its timed actions. The picked entry
 * is held in NowTrumpID, trumpidSX and lefTrumpId, which many handlers set and read. Model events
 * arrive in DataUpdated and UpdateTrumpTeamInfo. In group mode, showPetGroupInfo fills the slots
 * and a drop goes through OnDragTrumpEnd to RequestChangeTeam.
 */
namespace Com.Game.Module.Trump
{
	using Assets.Scripts.com.game.consts;
	using com.game;
	using com.game.consts;
	using com.game.data;
	using com.game.manager;
	using com.game.module.effect;
	using com.game.module.Guide;
	using com.game.module.test;
	using com.game.Public.Confirm;
	using com.game.Public.Message;
	using com.game.Public.Rules;
	using com.game.Public.UICommon;
	using com.game.utils;
	using com.game.vo;
	using com.elrinia.bases.display;
	using com.elrinia.bases.display.character;
	using Com.Game.Module.Manager;
	using Com.Game.Module.Role;
	using Com.Game.Utils;
	using PCustomDataType;
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using UnityEngine;

	internal class TrumpListView : BaseView<TrumpListView>
	{
		/// <summary>
		/// Root object handed to TrumpSkillTips when a skill icon is clicked. Init first points the
		/// tips at panel/skillTips, and the click handlers in setBaseSkill and SkillsOpenView
		/// re-initialise the tips with this object whenever they point elsewhere.
		/// </summary>
		public GameObject tipGo;
		/// <summary>
		/// Stored by OpenToSelectPet and invoked there at once, before the lineup type is examined.
		/// </summary>
		public Action selectPetCallBack;
		/// <summary>
		/// Detail panel for one picked entry. It is hidden in group mode, in the Shuxing sub-view,
		/// and by showLeftPetInfo(0) when nothing is picked.
		/// </summary>
		private GameObject left1Panel;

		/// <summary>
		/// Lineup panel holding the leader slot, the six assist items, the two group tabs and the
		/// fight button. It is shown in place of left1Panel by resetOpenType.
		/// </summary>
		private GameObject left2Panel;

		private GameObject rightPanel;

		/// <summary>
		/// Attribute panel. It is built on panel/attr in Init and filled for a sysTrump id through
		/// Show followed by OpenView.
		/// </summary>
		private TrumpInfoView attrpanel;

		/// <summary>
		/// Hidden template, taken from the grid child named "0". Being a grid child itself, it is
		/// reused as the first item by SetTrumpInfo, and when more items are needed than the grid
		/// holds it is cloned.
		/// </summary>
		private GameObject gridItemBase;

		/// <summary>
		/// Name of the chosen group toggle, "1" or "2". It is parsed into TRUMP_GROUP_TYPE and
		/// compared as text by ChangeBtnFight.
		/// </summary>
		private string groupName;

		private UIScrollView scrollView;

		private UIGrid grid;

		/// <summary>
		/// Lineup set being viewed or edited. GetGroupData, CheckIsInBattle and the drop handling
		/// all look the set up through this value.
		/// </summary>
		private TRUMP_GROUP_TYPE curOperateGroup = TRUMP_GROUP_TYPE.First;

		private UIToggle current;

		public GameObject fetterGo;

		public Button btnDetails;

		/// <summary>
		/// Set to SelectPet by OpenToSelectPet and put back to Other by Clear.
		/// </summary>
		private OpenType curType = OpenType.Other;

		private Button btnFollow;

		private SpinWithMouse modelSpin;

		public Button modelContianer;

		/// <summary>
		/// Current model display. Its previous instance is disposed before a new one is made, and
		/// again on Clear.
		/// </summary>
		private PetDisplay petDisplay;

		/// <summary>
		/// Entry whose model and name are shown. For an owned entry it is the owned vo; otherwise
		/// it is a vo built by TrumpLogic.CreateTrumpVo at level 1.
		/// </summary>
		private TrumpVo trumpModelVo;

		private Button rule;

		/// <summary>
		/// Button that sets or clears the main trump. SetBtnSet picks its label or hides it.
		/// </summary>
		private Button btn_Set;

		private GameObject TrumpTeam;

		private UILabel lbl_None;

		private UIGrid TrumpGrid;

		/// <summary>
		/// The six team slots under Team/ScrollView/Grid. SetTeamObjOpenState renames them to the
		/// filled assist's Id or "0", and OnTeamItemClick reads that name back.
		/// </summary>
		private List<GameObject> TeamList = new List<GameObject>();

		private bool subViewInit = false;

		private int currentState;

		private uint petId;

		private byte petGirdMaxPerLine = 2;

		private int cellWidth = 214;

		private int cellHeght = 85;

		private UIToggle tab_all;

		private UIToggle tab_physic;

		private UIToggle tab_magic;

		private UIToggle tab_shenshou;
		private Button btn_all;
		private Button btn_shenshou;

		/// <summary>
		/// The two group tabs, "tab/1" and "tab/2". Index 0 belongs to group name "1" and index 1
		/// to "2".
		/// </summary>
		private UIToggle[] groupToggles = new UIToggle[2];

		private GameObject tabGo;

		/// <summary>
		/// Grid filter read by PetFilterShenShouFunc. It starts at All, the first enum member, and
		/// OnChangeTab changes it.
		/// </summary>
		private PetShowType petShowType;

		private Button btnFight;

		/// <summary>
		/// Lineup type whose pet hp SetTrumpInfo checks in group mode. OpenToSelectPet sets it and
		/// Clear resets it to NORMAL.
		/// </summary>
		private TRUMP_GROUP_TYPE curTrumpType = TRUMP_GROUP_TYPE.NORMAL;

		private LingBaoGroupVO curGroupVO;

		/// <summary>
		/// The sysTrump ids in grid order, as SetTrumpInfo returns them. SetTrumpsInfo clears and
		/// refills it on each build.
		/// </summary>
		public List<uint> ShowTrumpIdList = new List<uint>();

		/// <summary>
		/// Which list mode the grid shows. SetTrumpsInfo overwrites it on each build, and
		/// HandleAfterOpenView and Clear put it back to allpet.
		/// </summary>
		private TrumpListViewNav ViewNav = TrumpListViewNav.allpet;

		private UIToggle group1;

		private UIToggle group2;

		private Button btnChangeName;

		private Button btnEquip;

		private Button btnShow;

		private Button btnTrumpSetProp;

		private UISprite btn_Equip_hhhd;

		public Action guideShowOwnTrumpListCallBack;

		private UILabel assistLevel;

		private Button btnAssistPorp;

		private GameObject GuideMsg;

		private ItemContainer GuideItem;

		private UILabel lbl_GuideMsg;

		private Button btn_ShowGuide;

		public UISprite shuxinghhhd;

		private UIToggle togYulan;

		private UIToggle togShuxing;

		/// <summary>
		/// Chosen sub-view. It comes from OpenView's argument or the two sub-view toggles, and
		/// OnPetClick branches on it.
		/// </summary>
		private TrumpSubViewType subViewType = TrumpSubViewType.Yulan;

		private GameObject skills;

		private UILabel txtLv;

		private UILabel txtEvlove;

		private UILabel txtFighttype;

		private GameObject petfunction;

		private UISprite rightbg;

		private UISprite rightbg2;

		private UISprite hhhd_AllTrump;

		private UISprite hhhd_Shenshou;

		private UIScrollView TeamScrollView;

		private UILabel TeamDesc;

		private UILabel attrname;
		private UIToggle topTabCurrent;

		private bool isSet = false;
		/// <summary>
		/// sysTrump id of the picked grid entry, with 0 meaning none. Grid items are named by
		/// sysTrump id, while NowMainTrumpID holds an owned instance Id, so comparisons between the
		/// two go through a lookup.
		/// </summary>
		UInt32 NowTrumpID = 0;

		/// <summary>
		/// sysTrump id shown in left1Panel. OnPetHeadClick skips a redraw when a click repeats it,
		/// and the equip, rename and show buttons act on it.
		/// </summary>
		private uint lefTrumpId;

		/// <summary>
		/// sysTrump id that the skill and attribute sub-views show.
		/// </summary>
		private uint trumpidSX;

		/// <summary>
		/// Delay in seconds before DelaySaveLingBaoGroup runs again.
		/// </summary>
		private int saveLingBaoTime = 10;

		public Button guideFabaoButton;

		/// <summary>
		/// Run once at the end of SetTrumpsInfo, when guideFabaoButton is also set, and then
		/// cleared.
		/// </summary>
		public EventDelegate.Callback updateCallbackFabao;

		/// <summary>
		/// Grid item objects gathered as SetTrumpInfo builds them. HandleAfterOpenView searches it
		/// by name, which is the sysTrump id, to jump to a pending entry.
		/// </summary>
		public List<GameObject> BtnGoList = new List<GameObject>();

		/// <summary>
		/// Action states picked at random by onModelClick. The two-element array gives index 0 or
		/// 1.
		/// </summary>
		private int[] actionArr = new int[]{
		3,4,
		};

		/// <summary>
		/// Stops the timed action chain. It is set by onModelClick and Clear, and cleared on open
		/// and in setModel.
		/// </summary>
		private bool StopPlayingAction = false;

		/// <summary>
		/// sysTrump ids, compared with NowTrumpID, for which PlayIdleAction skips the final
		/// "arder1" action.
		/// </summary>
		private List<uint> NotAroundActionTrumpList = new List<uint>() {
		211,
		212,
		208,
		209,
		217,
		218,
		220
		};
		/// <summary>
		/// Set to true by setGroupdata and getCurentNoCZdata.
		/// </summary>
		bool IsGroupDataChange = false;

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        public override bool isDestroy
        {
            get { return false; }
        }

        /// <summary>
        /// The value takes effect through resetOpenType on the next open. HandleAfterOpenView
        /// replaces it with allpet when no trump is owned, and SetTrumpsInfo overwrites it on each
        /// build.
        /// </summary>
        public void SetOpenViewNav(TrumpListViewNav viewNav = TrumpListViewNav.allpet)
        {
            ViewNav = viewNav;
        }

        protected override void Init()
        {
            // Clearing the guide flag means SetTrumpsInfo's early return, which needs the flag and
            // guide type 27 together, cannot block the builds that follow.
            if (Singleton<GuideModel>.Instance.IsShowGuide)
            {
                Singleton<GuideModel>.Instance.IsShowGuide = false;
            }
            this.rule = this.FindInChild<Button>("panel/rule");
            this.rule.onClick = this.OnRuleTip;
            this.left1Panel = this.FindChild("panel/left_1");
            this.left2Panel = this.FindChild("panel/left_2");
            this.attrpanel = new TrumpInfoView();
            this.attrpanel.buildView(this.FindChild("panel/attr"));
            this.attrpanel.Hide();
            this.TrumpTeam = this.FindChild("panel/Team");
            this.TeamDesc = NGUITools.FindInChild<UILabel>(this.TrumpTeam, "desc");
            this.TeamDesc.transform.localPosition = new Vector3(-165f, -27f, 0f);
            this.TeamDesc.text = LanguageManager.GetWord("TrumpListView_1400");
            this.TeamScrollView = NGUITools.FindInChild<UIScrollView>(this.TrumpTeam, "ScrollView");
            this.TeamScrollView.gameObject.SetActive(false);
            this.lbl_None = FindInChild<UILabel>("panel/left_1/Nonelbl");
            NGUITools.SetActive(this.lbl_None, false);
            this.GuideMsg = FindChild("panel/GuideMsg");
            // AddMissingComponent ensures the item carries an ItemContainer. Its own tips are
            // turned off, and the added Button sends clicks to OnGuideClcik, which opens the
            // source view for NowTrumpID.
            this.GuideItem = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(this.GuideMsg, "item"));
            this.GuideItem.initContainer();
            this.GuideItem.isCanOpenTips = false;
            this.btn_ShowGuide = NGUITools.AddMissingComponent<Button>(this.GuideItem.gameObject);
            this.btn_ShowGuide.onClick = this.OnGuideClcik;
            this.lbl_GuideMsg = NGUITools.FindInChild<UILabel>(this.GuideMsg, "desc");
            this.TrumpGrid = NGUITools.FindInChild<UIGrid>(this.TrumpTeam, "ScrollView/Grid");
            // a reopened screen's slots replace those of the destroyed one
            this.TeamList.Clear();
            // The effect loads asynchronously, so its callback may run after this loop. The
            // captured `effect` is declared inside the loop, so each callback gets its own slot's
            // child.
            for (int i = 0; i < 6; i++)
            {
                GameObject src = this.TrumpGrid.FindChild(i.ToString());
                GameObject effect = NGUITools.FindChild(src, "effect");
                EffectMgr.Instance.CreateUIEffect("60031", Vector3.zero, null, false, delegate(GameObject effectObj)
                {
                    this.CreateEffectCallBack(effectObj, effect);
                }, false, false, false, false, true, false);
                // The slot effect stays hidden until SetTeamObjOpenState shows it for an unlocked,
                // empty slot.
                effect.SetActive(false);
                this.TeamList.Add(src);
            }
            this.rightPanel = NGUITools.FindChild<GameObject>(base.gameObject, "panel/right");
            this.btnTrumpSetProp = NGUITools.FindInChild<Button>(this.left2Panel, "btn_property");
            this.btnTrumpSetProp.onClick = this.OnViewTrumpSetProperty;
            this.assistLevel = NGUITools.FindInChild<UILabel>(this.left2Panel, "assist/assistLevel");
            this.btnAssistPorp = NGUITools.FindInChild<Button>(this.left2Panel, "assist/assistLevel/btnAssist");
            this.btnAssistPorp.onClick = this.OnViewAssistProperty;
            this.scrollView = NGUITools.FindInChild<UIScrollView>(this.rightPanel, "container");
            this.grid = NGUITools.FindInChild<UIGrid>(this.rightPanel, "container/grid");
            // Each grid reposition also resets the scroll view, so a rebuilt list scrolls back to
            // its start.
            this.grid.onReposition = new UIGrid.OnReposition(this.scrollView.ResetPosition);
            this.modelContianer = NGUITools.FindInChild<Button>(this.left1Panel, "modelContianer");
            this.modelContianer.onClick = this.onModelClick;
            this.modelSpin = NGUITools.FindInChild<SpinWithMouse>(this.left1Panel, "modelContianer");
            this.btn_Set = NGUITools.FindInChild<Button>(this.left1Panel, "btn_Set");
            this.btn_Set.transform.localPosition = new Vector3(-66.3f, -188f, 0f);
            this.btn_Set.onClick = this.onBtnFight;
            this.btnDetails = NGUITools.FindInChild<Button>(this.left1Panel, "btn_details");
            this.btnDetails.onClick = this.onBtnDetailsClick;
            // The template is hidden at once. SetTrumpsInfo activates only the items it fills.
            this.gridItemBase = NGUITools.FindChild(this.grid.gameObject, "0");
            this.gridItemBase.SetActive(false);
            this.rightbg = this.FindInChild<UISprite>("panel/rightbg");
            this.rightbg2 = this.FindInChild<UISprite>("panel/rightbg2");
            // These singleton views get their roots from this screen's hierarchy, so they can only
            // be shown after Init has run.
            Singleton<com.game.module.Trump.FetterShowView>.Instance.gameObject = this.FindChild("panel/fetter");
            Singleton<com.game.module.Trump.FetterShowView>.Instance.gameObject.SetActive(false);
            Singleton<TrumpEquipView>.Instance.gameObject = NGUITools.FindChild<GameObject>(base.gameObject, "equip");
            Singleton<TrumpEquipView>.Instance.gameObject.SetActive(false);
            this.btnChangeName = NGUITools.FindInChild<Button>(this.left1Panel, "top/btn_gm");
            this.btnEquip = NGUITools.FindInChild<Button>(this.left1Panel, "top/btn_Equip");
            this.btnShow = NGUITools.FindInChild<Button>(this.left1Panel, "top/btn_zs");
            this.btn_Equip_hhhd = this.btnEquip.FindInChild<UISprite>("hhhd");
            // Rename and show start hidden, and showLeftPetInfo keeps them hidden for owned and
            // unowned entries alike.
            this.btnChangeName.SetActive(false);
            this.btnShow.SetActive(false);

            this.btnChangeName.onClick = this.onChangeNameClick;
            this.btnEquip.onClick = this.onBtnEquipClick;
            this.btnShow.onClick = this.onShowClick;

            this.btnFight = this.FindInChild<Button>("panel/left_2/btnFight");
            this.tabGo = this.FindChild("panel/tab");
            this.tab_all = this.FindInChild<UIToggle>("panel/tab/btn_all");
            this.hhhd_AllTrump = this.FindInChild<UISprite>("panel/tab/btn_all/hhhd");
            this.tab_physic = this.FindInChild<UIToggle>("panel/tab/btn_physic");
            this.tab_magic = this.FindInChild<UIToggle>("panel/tab/btn_magic");
            this.tab_shenshou = this.FindInChild<UIToggle>("panel/tab/btn_shenshou");
            this.hhhd_Shenshou = this.FindInChild<UISprite>("panel/tab/btn_shenshou/hhhd");
            NGUITools.SetActive(this.hhhd_AllTrump, false);
            NGUITools.SetActive(this.hhhd_Shenshou, false);
            // The four tabs share one handler, and OnChangeTab tells them apart through
            // UIToggle.current.
            this.tab_all.onStateChange = (this.tab_physic.onStateChange = (this.tab_magic.onStateChange = (this.tab_shenshou.onStateChange = new UIToggle.OnStateChange(this.OnChangeTab))));
            // The tabs are named "1" and "2". The names later become groupName and are parsed as
            // TRUMP_GROUP_TYPE.
            for (int j = 0; j < 2; j++)
            {
                UIToggle groupToggle = NGUITools.FindInChild<UIToggle>(this.left2Panel, "tab/" + (j + 1).ToString());
                this.groupToggles[j] = groupToggle;
            }
            UIToggle[] toggles = this.groupToggles;
            for (int k = 0; k < toggles.Length; k++)
            {
                UIToggle groupToggle = toggles[k];
                groupToggle.onStateChange = new UIToggle.OnStateChange(this.OnGroupSelected);
            }
            this.petfunction = this.FindChild("panel/petfunction");
            this.petfunction.SetActive(false);
            this.togYulan = this.FindInChild<UIToggle>("panel/petfunction/yulan");
            this.togShuxing = this.FindInChild<UIToggle>("panel/petfunction/shuxing");
            this.shuxinghhhd = NGUITools.FindInChild<UISprite>(this.togShuxing.gameObject, "tips");
            // Both sub-view toggles share OnSubViewChange, which also uses UIToggle.current to
            // tell them apart.
            this.togYulan.onStateChange = (this.togShuxing.onStateChange = new UIToggle.OnStateChange(this.OnSubViewChange));
            this.skills = this.FindChild("panel/left_1/skills");
            this.txtLv = this.FindInChild<UILabel>("panel/left_1/dengji");
            this.txtEvlove = this.FindInChild<UILabel>("panel/left_1/jinhua");
            this.txtFighttype = this.FindInChild<UILabel>("panel/left_1/fightvalue");
            this.attrname = this.FindInChild<UILabel>("panel/attr/title/name");
            Singleton<TrumpEvloveUpView>.Instance.gameObject = NGUITools.FindChild<GameObject>(base.gameObject, "panel/trumpEvloveUp");
            // The skill tips start on panel/skillTips. The skill click handlers switch them to
            // tipGo when it differs.
            TrumpSkillTips.Instance.init(NGUITools.FindChild<GameObject>(base.gameObject, "panel/skillTips"));
        }

        public void OpenView(TrumpSubViewType type = TrumpSubViewType.Yulan)
        {
            // Stored before base.OpenView so that HandleAfterOpenView, which runs during opening,
            // can read it.
            this.subViewType = type;
            base.OpenView();
        }

        protected override void HandleAfterOpenView()
        {
            // A previous Clear left this true. Resetting it lets setModel's action chain play
            // again.
            this.StopPlayingAction = false;
            NGUITools.SetActive(this.hhhd_AllTrump, Singleton<TrumpMode>.Instance.ShowNarmalhhhd() || Singleton<TrumpEquipMode>.Instance.NormalHHHD);
            NGUITools.SetActive(this.hhhd_Shenshou, Singleton<TrumpMode>.Instance.ShowSpecialhhhd() || Singleton<TrumpEquipMode>.Instance.ShenshouHHHD);
            // Setting both startsActive and value selects the requested sub-view on open. Changing
            // value can raise OnSubViewChange.
            if (this.subViewType == TrumpSubViewType.Yulan)
            {
                this.togYulan.startsActive = true;
                this.togYulan.value = true;
            }
            else
            {
                this.togShuxing.startsActive = true;
                this.togShuxing.value = true;
            }
            base.HandleAfterOpenView();
            // A pending jump is taken once. After 0.2 s, a title of 5 selects the Shenshou tab and
            // any other title the All tab, and then the grid item named by the pending trumpId is
            // clicked. If no item has that name, Find returns null and OnPetHeadClick(null) picks
            // the grid's first item.
            if (Singleton<TrumpEquipMode>.Instance.isGotoTrumpView)
            {
                Singleton<TrumpEquipMode>.Instance.isGotoTrumpView = false;
                vp_Timer.In(0.2f, delegate
                {
                    if (Singleton<TrumpEquipMode>.Instance.needGoToTrump != null)
                    {

                        var vo =  Singleton<TrumpEquipMode>.Instance.needGoToTrump;
                        if (vo.SysTrump.title == 5)
                        {
                            tab_shenshou.value = true;
                        }
                        else
                        {
                            tab_all.value = true;
                        }
                        updateToggle(current);
                        OnPetHeadClick(BtnGoList.Find(o => o.name == Singleton<TrumpEquipMode>.Instance.needGoToTrump.trumpId.ToString()));
                    }
                });
            }
            // With no owned trump the lineup mode has nothing to show, so the list mode is forced.
            if (Singleton<TrumpMode>.Instance.AllTrumps.Count == 0)
            {
                this.ViewNav = TrumpListViewNav.allpet;
            }
            this.resetOpenType();
            NGUITools.SetActive(this.shuxinghhhd, Singleton<TrumpMode>.Instance.ShowTips || Singleton<TrumpMode>.Instance.isCanCallTrump);
            // Before any build, the first grid child is the template named "0", which parses to 0.
            this.trumpidSX = uint.Parse(this.grid.transform.GetChild(0).name);
            if (this.subViewType == TrumpSubViewType.Yulan)
            {
                this.togYulan.value = true;
            }
            // The handler acts on UIToggle.current. If neither sub-view toggle is current, this
            // call changes nothing.
            this.OnSubViewChange(true);
        }

        private void OnChangeTab(bool state)
        {
            // The toggle being switched off also raises this event. Acting only on state true
            // makes one tab change rebuild the grid once.
            if (state)
            {
                isSet = true;
                topTabCurrent = UIToggle.current;
                if (topTabCurrent == tab_all)
                    this.petShowType = PetShowType.All;
                else if (topTabCurrent == tab_physic)
                    this.petShowType = PetShowType.Physic;
                else if (topTabCurrent == tab_magic)
                    this.petShowType = PetShowType.Magic;
                else if (topTabCurrent == tab_shenshou)
                    this.petShowType = PetShowType.Shenshou;
                this.updateToggle(this.current);
            }
        }

        private void updateToggle(UIToggle t, bool ischange = false)
        {
            // Forces the list layout, whatever mode the view was in: detail panel on, lineup panel
            // off, tabs on, first background on.
            this.left1Panel.SetActive(true);
            this.left2Panel.SetActive(false);
            this.tabGo.SetActive(true);
            NGUITools.SetActive(this.rightbg, true);
            NGUITools.SetActive(this.rightbg2, false);
            // With ischange false, SetTrumpsInfo already calls OnPetHeadClick(null). That sets
            // NowTrumpID to the first visible item's id, so a tab change picks the first item.
            // With ischange true, as on data updates, the current pick and scroll position are
            // kept.
            this.SetTrumpsInfo(TrumpListViewNav.allpet, ischange);
            if (!ischange)
            {
                this.OnPetHeadClick(null);
            }
            this.trumpidSX = uint.Parse(this.grid.transform.GetChild(0).name);
            // After a tab change this branch shows the first item, since NowTrumpID was just set.
            // It takes the else branch only when the grid shows nothing, leaving NowTrumpID at 0.
            if (NowTrumpID != 0)
            {
                SkillsOpenView(NowTrumpID);
                attrpanel.Show();
                attrpanel.OpenView(NowTrumpID);
                showLeftPetInfo(NowTrumpID);
            }
            else
            {
                SkillsOpenView(trumpidSX);
                this.attrpanel.Show();
                this.attrpanel.OpenView(trumpidSX);
                this.OnPetHeadClick(null);
            }
        }

        public void SetTrumpsInfo(TrumpListViewNav type = TrumpListViewNav.pet, bool ischange = false)
        {
            // While guide type 27 is running, the grid is left as it is and the mode stays
            // unchanged.
            if (Singleton<GuideModel>.Instance.IsShowGuide && GuideScriptManager.Instance.curGuideType == 27)
            {
                return;
            }
            // The mode is stored here, so updateToggle switches the view to allpet and
            // showPetGroupInfo switches it to group.
            this.ViewNav = type;
            // The grid items are reused. All of them are hidden first, and then only the first shownCount
            // of them are re-enabled by SetTrumpInfo.
            for (int i = 0; i < this.grid.transform.childCount; i++)
            {
                this.grid.transform.GetChild(i).gameObject.SetActive(false);
            }
            // Grid position of the next item. For example, two owned entries that pass the filter
            // take children 0 and 1, ownable ones follow at 2, 3 and so on, and locked ones come
            // last.
            int shownCount = 0;
            this.ShowTrumpIdList.Clear();
            List<SysTrumpVo> list = new List<SysTrumpVo>();
            List<TrumpVo> allTrumps = Singleton<TrumpMode>.Instance.AllTrumps;
            if (type == TrumpListViewNav.group)
            {
                // GetRange takes a copy of the whole list, so SortGroupTrump can compare positions
                // in the copy against the original order.
                List<TrumpVo> range = allTrumps.GetRange(0, allTrumps.Count);
                this.SortGroupTrump(allTrumps, range);
                allTrumps = range;
            }
            // Order: the current main trump first, then higher title, then higher fight point.
            allTrumps.Sort(new Comparison<TrumpVo>(this.SortTrumpList));
            foreach (TrumpVo trump in allTrumps)
            {
                if (!this.PetFilterShenShouFunc(trump.SysTrump, this.petShowType))
                {
                    this.ShowTrumpIdList.Add(this.SetTrumpInfo(type, trump.SysTrump, shownCount, true, this.grid.transform, true, trump.pTrump.id));
                    shownCount++;
                }
            }
            // Only the allpet mode adds entries that are not owned. Entries closed for display,
            // and those already owned, are skipped.
            if (type == TrumpListViewNav.allpet)
            {
                // Unowned entries are ordered by descending title before they are split into the
                // ownable and locked groups.
                TrumpLogic.SysTrumps.Sort((SysTrumpVo a, SysTrumpVo b) => b.title.CompareTo(a.title));
                foreach (SysTrumpVo sysTrump in TrumpLogic.SysTrumps)
                {
                    if (GameConfig.IsDisplayClose(sysTrump.id, DisplayCloseType.Pet))
                    {
                        continue;
                    }

                    if (TrumpLogic.IsOwn(sysTrump))
                        continue;

                    // An ownable entry is passed with own true. SetTrumpInfo still draws it
                    // greyed, with a red dot, because CanOwn holds for it.
                    if (TrumpLogic.CanOwn(sysTrump))
                    {
                        if (!this.PetFilterShenShouFunc(sysTrump, this.petShowType))
                        {
                            this.ShowTrumpIdList.Add(this.SetTrumpInfo(type, sysTrump, shownCount, true, this.grid.transform, false, 0u));
                            shownCount++;
                        }
                    }
                    else
                    {
                        // Locked entries are held back so that they come after every ownable one.
                        list.Add(sysTrump);
                    }
                }
            }
            if (type == TrumpListViewNav.allpet)
            {
                foreach (SysTrumpVo sysTrump in list)
                {
                    if (!this.PetFilterShenShouFunc(sysTrump, this.petShowType))
                    {
                        // With own false, SetTrumpInfo draws a greyed item with no red dot.
                        this.ShowTrumpIdList.Add(this.SetTrumpInfo(type, sysTrump, shownCount, false, this.grid.transform, false, 0u));
                        shownCount++;
                    }
                }
            }
            // Only a full rebuild picks the first item and repositions the grid. A data refresh
            // leaves both the pick and the layout alone.
            if (!ischange)
            {
                this.OnPetHeadClick(null);
            }
            if (!ischange)
            {
                this.grid.Reposition();
            }
            // The guide callback, which needs the grid item chosen in SetTrumpInfo as guideButton,
            // runs once after the grid exists and is then dropped.
            if (this.updateCallback != null && this.guideButton != null)
            {
                this.updateCallback();
                this.updateCallback = null;
            }

            if (this.updateCallbackFabao != null && this.guideFabaoButton != null)
            {
                this.updateCallbackFabao();
                this.updateCallbackFabao = null;
            }
        }

        private void OnRuleTip(GameObject go)
        {
            RulesView.instance.ShowWindow(4, null);
        }

        private void OnViewAssistProperty(GameObject go)
        {
            // Without a set, or with a set that has no assists, a message is shown in place of the
            // privity view.
            PTrumpSet pTrumpSet = Singleton<LingBaoGroupMode>.Instance.GetGroupData(this.curOperateGroup);
            if (pTrumpSet == null || pTrumpSet.assistList.Count == 0)
            {
                MessageManager.Show(LanguageManager.GetWord("TrumpListView_1500"), MessageManager.ShowType.NORMAL, 0, null, null);
            }
            else
            {
                Singleton<TrumpSetPrivity>.Instance.OpenView(pTrumpSet);
            }
        }

        private void OnViewTrumpSetProperty(GameObject go)
        {
            // The property view needs a set with a leader. A mainId of 0 means there is no leader.
            PTrumpSet groupData = Singleton<LingBaoGroupMode>.Instance.GetGroupData(this.curOperateGroup);
            if (groupData == null || groupData.mainId == 0u)
            {
                MessageManager.Show(LanguageManager.GetWord("TrumpListView_1600"), MessageManager.ShowType.NORMAL, 0, null, null);
            }
            else
            {
                Singleton<TrumpSetProperty>.Instance.OpenView(groupData);
            }
        }

        private void OnGroupSelected(bool state)
        {
            // Ignoring the switch-off event of the other tab keeps one group change from redrawing
            // twice.
            if (state)
            {
                this.showPetGroupInfo();
            }
        }

        private void SetBtnSet(uint id)
        {
            // id is a sysTrump id, and 0 means the picked entry is not owned, so the button is
            // hidden.
            if (id == 0)
            {
                this.btn_Set.SetActive(false);
               
                return;
            }
            btn_Set.SetActive(true);
          
            // The label tells three cases apart: the picked entry is the main trump, another entry
            // is main, or no main is set. The main's instance Id is turned into its sysTrump id
            // before the comparison.
            if (Singleton<TrumpMode>.Instance.NowMainTrumpID != 0)
            {
                if (id == Singleton<TrumpMode>.Instance.GetTrumpById(Singleton<TrumpMode>.Instance.NowMainTrumpID).SysTrump.id)
                {
                    btn_Set.label.text = LanguageManager.GetWord("TrumpListView_1700");
                }
                else
                {
                    btn_Set.label.text = LanguageManager.GetWord("TrumpListView_1800");
                }
            }
            else
            {
                btn_Set.label.text = LanguageManager.GetWord("TrumpListView_1900");
            }
        }

        private void onBtnFight(GameObject go)
        {         

            // NowTrumpID is a sysTrump id. The lookup turns it into the owned vo, whose instance
            // Id is what NowMainTrumpID holds.
            TrumpVo currentTrump = Singleton<TrumpMode>.Instance.GetTrumpByTrumpId(NowTrumpID);
            // Pressing the button on the current main asks to clear it with id 0. Pressing it on
            // any other entry asks to make that entry main.
            if (Singleton<TrumpMode>.Instance.NowMainTrumpID == (uint)currentTrump.Id)
            {
                Singleton<LingBaoGroupControl>.Instance.RequestActive(0u, false);
            }
            else
            {
                Singleton<LingBaoGroupControl>.Instance.RequestActive((uint)currentTrump.Id, true);
            }
        }

        private void ChangeTagActive(byte num)
        {
            // num counts from 1, so num 2 shows the tag on groupToggles[1] and hides the tag on
            // the other tab.
            for (int i = 0; i < groupToggles.Length; i++)
            {
                if (i == num - 1)
                    NGUITools.SetActive(this.groupToggles[i].FindInChild<UISprite>("tag"), true);
                else
                    NGUITools.SetActive(this.groupToggles[i].FindInChild<UISprite>("tag"), false);
            }
            this.ChangeBtnFight();
        }

        private void resetOpenType()
        {
            // Opened for the lineups (ViewNav group, as the duel's set-pet button opens it), the
            // list shows the lineups' panel with the battle team's tag in place of the companion's.
            if (this.ViewNav == TrumpListViewNav.group)
            {
                this.left1Panel.SetActive(false);
                this.left2Panel.SetActive(true);
                this.tabGo.SetActive(false);
                this.UpdateBattleTeamTag();
            }
        }

        protected override void HandleBeforeCloseView()
        {
            base.HandleBeforeCloseView();
            // The equip view is rooted in this screen's hierarchy, so it is closed together with
            // it.
            Singleton<TrumpEquipView>.Instance.CloseView();
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<TrumpMode>.Instance.dataUpdated += new DataUpateHandler(this.DataUpdated);
            Singleton<GoodsMode>.Instance.dataUpdated += new DataUpateHandler(this.DataUpdated);
            Singleton<TrumpEquipMode>.Instance.dataUpdated += new DataUpateHandler(this.DataUpdated);
            Singleton<TrumpMode>.Instance.dataUpdatedWithParam += new DataUpateHandlerWithParam(this.UpdateTrumpTeamInfo);
            // The lineup subscription is made through registerDouZhanFaChang, and
            // CancelUpdateHandler removes it along with the others.
            this.registerDouZhanFaChang();
        }

        public override void CancelUpdateHandler()
        {
            // A new delegate for the same target and method compares equal to the one added, so
            // removing it detaches the handler added in RegisterUpdateHandler.
            Singleton<TrumpMode>.Instance.dataUpdated -= new DataUpateHandler(this.DataUpdated);
            Singleton<TrumpMode>.Instance.dataUpdatedWithParam -= new DataUpateHandlerWithParam(this.UpdateTrumpTeamInfo);
            Singleton<GoodsMode>.Instance.dataUpdated -= new DataUpateHandler(this.DataUpdated);
            Singleton<LingBaoGroupMode>.Instance.dataUpdated -= new DataUpateHandler(this.DataUpdated);
            Singleton<TrumpEquipMode>.Instance.dataUpdated -= new DataUpateHandler(this.DataUpdated);
        }

        public void UpdateTrumpTeamInfo(object sender, int code, object param)
        {
            // The three team codes carry different payloads: a TrumpVo, a sysTrump id, or an
            // instance Id that is looked up first. ShowTrumpTeam receives a sysTrump id in each
            // case.
            if (code == TrumpMode.UPDATE_TRUMP_TEAM_INFO)
            {
                TrumpVo trumpVo = param as TrumpVo;
                this.SetTrumpVoFightPoint(trumpVo);
                ShowTrumpTeam(trumpVo.SysTrump.id);
            }
            else if (code == TrumpMode.UPDATE_TRUMP_TEAM_INFO2)
            {
                // Unboxing with (uint) needs the payload boxed as uint. A payload boxed as int
                // throws InvalidCastException.
                uint trumpId = (uint)param;
                ShowTrumpTeam(trumpId);
            }
            else if (code == TrumpMode.UPDATE_TRUMP_TEAM_INFO3)
            {
                uint trumpId = (uint)param;
                TrumpVo vo = Singleton<TrumpMode>.Instance.GetTrumpById(trumpId);
                ShowTrumpTeam(vo.SysTrump.id);
            }
            else if (code == TrumpMode.SET_NOW_MAIN_TRUMP)
            {
                // After a main change, the list is refreshed with the pick kept. The slot dots and
                // the set button label are then recomputed for the picked entry.
                updateToggle(current, true);
                SetTeamListRedTips();
                SetBtnSet(NowTrumpID);
            }
		}

        private void registerDouZhanFaChang()
        {
            Singleton<LingBaoGroupMode>.Instance.dataUpdated += new DataUpateHandler(this.DataUpdated);
        }

        public override void DataUpdated(object sender, int code)
        {
            // && binds tighter than ||, so this reads as TrumpMode with code 1, or GoodsMode with
            // its pet-goods code. Both refresh the list and keep the pick.
            if (sender == Singleton<TrumpMode>.Instance && code == 1 || (sender == Singleton<GoodsMode>.Instance && code == Singleton<GoodsMode>.Instance.UPDATE_PET_GOODS))
            {
                this.updateToggle(this.current, true);
            }
            else if (sender == Singleton<TrumpMode>.Instance)
            {
                if (code == 2)
                {
                    this.updateToggle(this.current, true);
                }
                else if (code == TrumpMode.SHOP_TRUMP_MODEL)
                {
                    // These two codes show and hide the model area without touching the loaded
                    // display.
                    this.modelContianer.SetActive(true);
                }
                else if (code == TrumpMode.CLOSE_TRUMP_MODEL)
                {
                    this.modelContianer.SetActive(false);
                }
                else if (code == TrumpMode.CHECK_TRUMP_CAN_OUTSET_RED_POINT)
                {
                    SetTeamListRedTips();
                }
            }
            // The red dots below are recomputed after any event, whoever the sender is. The equip
            // dot is skipped while no entry is shown.
            if (lefTrumpId != 0)
            {
                NGUITools.SetActive(btn_Equip_hhhd, Singleton<TrumpEquipMode>.Instance.CheckEquipTips(Singleton<TrumpMode>.Instance.GetTrumpByTrumpId(lefTrumpId)));
            }
            NGUITools.SetActive(shuxinghhhd, Singleton<TrumpMode>.Instance.ShowTips || Singleton<TrumpMode>.Instance.isCanCallTrump);
            NGUITools.SetActive(hhhd_AllTrump, Singleton<TrumpMode>.Instance.ShowNarmalhhhd() || Singleton<TrumpEquipMode>.Instance.NormalHHHD);
            NGUITools.SetActive(hhhd_Shenshou, Singleton<TrumpMode>.Instance.ShowSpecialhhhd() || Singleton<TrumpEquipMode>.Instance.ShenshouHHHD);
        }

        private void UpdateBattleTeamTag()
        {
            // The active set number is compared as text with the tab names "1" and "2", so only
            // the active set's tab shows its tag.
            int activeSet = Singleton<LingBaoGroupMode>.Instance.GetActiveTrumpSet();
            string b = activeSet.ToString();
            UIToggle[] toggles = this.groupToggles;
            for (int i = 0; i < toggles.Length; i++)
            {
                UIToggle uIToggle = toggles[i];
                NGUITools.SetActive(uIToggle.FindInChild<UISprite>("tag"), uIToggle.name == b);
                this.showPetGroupInfo();
            }
        }

        /// <summary>
        /// Hidden items are skipped because they hold stale data from an earlier build.
        /// </summary>
        private void UpdateChuZhanTag()
        {
            Transform transform = this.grid.transform;
            for (int i = 0; i < transform.childCount; i++)
            {
                Transform child = transform.GetChild(i);
                if (child.gameObject.activeSelf)
                {
                    Transform other = child.Find("head/icon");
                    // TrumpItem.id is the instance id that SetTrumpInfo stored, 0 for entries that
                    // are not owned.
                    uint id = other.GetComponent<TrumpItem>().id;
                    bool inBattle = Singleton<LingBaoGroupMode>.Instance.CheckIsInBattle(id, this.curOperateGroup);
                    MyUIDragDropItem component = other.gameObject.GetComponent<MyUIDragDropItem>();
                    if (component != null)
                    {
                        // An entry already in battle for curOperateGroup cannot be dragged. Items
                        // without a drag component are left alone.
                        component.enabled = !inBattle;
                    }
                }
            }
        }

        public override void Destroy()
        {
            subViewInit = false;
            // The equip view is cleared and destroyed before this view, because its root lies in
            // this view's hierarchy.
            Singleton<TrumpEquipView>.Instance.Clear();
            Singleton<TrumpEquipView>.Instance.Destroy();
            base.Destroy();
        }

        public Button GetGuideButton()
        {
            // This is the grid item picked in SetTrumpInfo as the first one for which CanOwn2
            // holds. It is null if the grid has no such item.
            return this.guideButton;
        }

        public override void Clear()
        {
            // Disposing the display here means a reopened view starts without a model until one is
            // picked.
            if (this.petDisplay != null)
            {
                this.petDisplay.Dispose();
                this.petDisplay = null;
            }
            this.removeDelaySaveLingbaoGroup();
            this.curType = OpenType.Other;
            this.curTrumpType = TRUMP_GROUP_TYPE.NORMAL;
            // The model action steps check this flag, so coroutines still waiting stop at their
            // next step.
            this.StopPlayingAction = true;
            this.ViewNav = TrumpListViewNav.allpet;
            this.lefTrumpId = 0u;
            this.attrpanel.Hide();
            // Red tips are recomputed on the trump model so other parts of the interface reflect
            // the state after the view closes.
            Singleton<TrumpMode>.Instance.SetRedTips();
            Singleton<TrumpMode>.Instance.SetCanActiveRedTips();
            base.Clear();
        }

        private void onBtnDetailsClick(GameObject go)
        {
            Singleton<TrumpOperationView>.Instance.OpenView(this.lefTrumpId, true);
        }

        private void onBtnEquipClick(GameObject go)
        {
            TrumpVo trumpByTrumpId = Singleton<TrumpMode>.Instance.GetTrumpByTrumpId(this.lefTrumpId);
            Singleton<TrumpEquipView>.Instance.OpenView(trumpByTrumpId);
        }

        private void onChangeNameClick(GameObject go)
        {
            // The rename price is the first diam entry of price row 4202. It is read before the
            // owned check, so the price row must exist even when nothing is owned.
            int price = (int)BaseDataMgr.instance.GetSysPriceVos(4202u).diam[0];
            TrumpVo trumpByTrumpId = Singleton<TrumpMode>.Instance.GetTrumpByTrumpId(this.lefTrumpId);
            if (trumpByTrumpId != null)
            {
                Singleton<com.game.module.ChangeName.ChangeNameControl>.Instance.OpenChangePetNameView((uint)trumpByTrumpId.Id, price);
            }
        }

        public void onShowClick(GameObject go)
        {
            // Allows one share every 5 s. For example, with prevSendTime 10.0 and Time.time 14.0,
            // the gap is 4, which is not more than 5, so the wait message is shown instead.
            if (Time.time - Singleton<TrumpControl>.Instance.prevSendTime > 5f)
            {
                // A player in a guild chooses between world and guild chat in an alert. Other
                // players share to world chat at once.
                if (MeVo.instance.guildId > 0u)
                {
                    ConfirmMgr.Instance.ShowCommonAlert(LanguageManager.GetWord("TrumpInfoView_1700"), LanguageManager.GetWord("TrumpInfoView_1800"), new ClickCallback(this.sendToWorld), LanguageManager.GetWord("TrumpInfoView_1900"), new ClickCallback(this.sendToGuild), LanguageManager.GetWord("TrumpInfoView_1800"));
                }
                else
                {
                    this.sendToWorld();
                }
            }
            else
            {
                MessageManager.Show(LanguageManager.GetWord("TrumpInfoView_2100"), MessageManager.ShowType.NORMAL, 0, null, null);
            }
        }

        private void sendToGuild()
        {
            // lefTrumpId must name an owned entry. For one that is not owned, the lookup gives
            // null and nothing is sent.
            TrumpVo trumpByTrumpId = Singleton<TrumpMode>.Instance.GetTrumpByTrumpId(this.lefTrumpId);
            if (trumpByTrumpId == null)
            {
                return;
            }
            Singleton<TrumpControl>.Instance.SendShowToChat((byte)Com.Game.Module.Chat.ChatType.GUILD, Convert.ToUInt32(trumpByTrumpId.Id));
        }

        private void sendToWorld()
        {
            TrumpVo trumpByTrumpId = Singleton<TrumpMode>.Instance.GetTrumpByTrumpId(this.lefTrumpId);
            if (trumpByTrumpId == null)
            {
                return;
            }
            Singleton<TrumpControl>.Instance.SendShowToChat((byte)Com.Game.Module.Chat.ChatType.CHANNEL, Convert.ToUInt32(trumpByTrumpId.Id));
        }
        private void ShowTrumpTeam(uint trumpID)
        {
            // trumpID is a sysTrump id. A match among the owned trumps fills the team panel; with
            // no match, the panel is shown empty.
            foreach (TrumpVo tempTrumpVo in Singleton<TrumpMode>.Instance.AllTrumps)
            {
                if (tempTrumpVo.SysTrump.id == trumpID)
                {
                    this.SetTrumpTeamObj(tempTrumpVo);
                    return;
                }
            }
            this.SetTrumpTeamObj(null);
        }
        private void SetTrumpTeamObj(TrumpVo Main = null)
        {
            // An entry that is not owned has no team. The set button is hidden, the "none" label
            // is shown, and the soul guide is shown for NowTrumpID when it is set. All slots are
            // then drawn locked, because the assist limit stays 0.
            if (Main == null)
            {
                SetBtnSet(0);
                this.TrumpTeam.SetActive(true);
                NGUITools.SetActive(this.lbl_None, true);
                if (NowTrumpID != 0)
                {
                    this.SetTrumpGuideToActive(NowTrumpID);
                }
                this.SetTeamObjOpenState(0u, null);
            }
            else
            {
                this.GuideMsg.SetActive(false);
                // An owned entry hides the guide and draws its slots from its own assist list,
                // keyed by its instance Id.
                SetBtnSet(Main.SysTrump.id);
                NGUITools.SetActive(this.lbl_None, false);
                this.TrumpTeam.SetActive(true);
                this.SetTeamObjOpenState((uint)Main.Id, Main.assist);
            }
        }

        private void OnGuideClcik(GameObject go)
        {
            Singleton<TrumpSourceView>.Instance.show(NowTrumpID);
        }

        private void SetTrumpGuideToActive(uint id)
        {
            // The bag count is checked against the first compound_soul value. For example, 12 in
            // the bag with 30 needed shows "12/30" in red, while 30 or more shows it in white.
            SysTrumpVo sysTrump = BaseDataMgr.instance.GetDataById<SysTrumpVo>(id);
            this.GuideItem.setGoods((uint)sysTrump.soul_id, 0u, true);
            this.GuideItem.updateGoodsSprite(true);
            int needSoul = sysTrump.compound_soul[0];
            int goodsCountInBag = Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)sysTrump.soul_id, -1);
            UILabel uILabel = NGUITools.FindInChild<UILabel>(this.GuideItem.gameObject, "num");
            if (goodsCountInBag >= needSoul)
            {
                uILabel.color = Color.white;
            }
            else
            {
                uILabel.color = Color.red;
            }
            uILabel.text = goodsCountInBag.ToString() + "/" + needSoul.ToString();
            SysItemVo soulItem = BaseDataMgr.instance.GetDataById<SysItemVo>((uint)sysTrump.soul_id);
            this.lbl_GuideMsg.text = string.Concat(new object[]
			{
				LanguageManager.GetWord("TrumpListView_2100"),
				needSoul,
				LanguageManager.GetWord("TrumpListView_2200"),
				ColorUtils.GetEquipColor(soulItem.color, soulItem.name),
				"\n",
				LanguageManager.GetWord("TrumpListView_2300"),
				ColorUtils.GetEquipColor(sysTrump.title, sysTrump.name)
			});
            this.GuideMsg.SetActive(true);
        }

        private void CreateEffectCallBack(GameObject go, GameObject dad)
        {
            // Unity's bool test on an Object is false once the object is destroyed. An effect that
            // arrives after its slot is gone is then destroyed rather than left without a parent.
            if (dad)
            {
                go.transform.parent = dad.transform;
                go.transform.localPosition = Vector3.zero;
                go.transform.localScale = new Vector3(1f, 1f, 1f);
            }
            else
            {
                UnityEngine.Object.Destroy(go);
            }
        }

        private void SetTeamListRedTips()
        {
            uint maxAssistCount = 0u;
            // Without a main trump, every slot dot is hidden.
            if (Singleton<TrumpMode>.Instance.NowMainTrumpID == 0u)
            {
                for (int i = 0; i < this.TeamList.Count; i++)
                {
                    UISprite redDot = NGUITools.FindInChild<UISprite>(this.TeamList[i].gameObject, "hhhd");
                    NGUITools.SetActive(redDot, false);
                }
            }
            else
            {
                TrumpVo trumpVo = Singleton<TrumpMode>.Instance.GetTrumpById(Singleton<TrumpMode>.Instance.NowMainTrumpID);
                // Dots are computed only when the picked entry is the main trump. For any other
                // pick, all six dots are hidden in the else branch.
                if (trumpVo.SysTrump.id == NowTrumpID)
                {
                    maxAssistCount = Singleton<TrumpMode>.Instance.GetMaxAssistCount(Singleton<TrumpMode>.Instance.NowMainTrumpID);
                    for (int j = 0; j < this.TeamList.Count; j++)
                    {
                        // Slot j, counted from 0, is usable while j < maxAssistCount. For example,
                        // a limit of 3 leaves slots 0 to 2 open and locks slots 3 to 5.
                        bool locked = maxAssistCount < (ulong)((long)(j + 1));
                        UISprite redDot = NGUITools.FindInChild<UISprite>(this.TeamList[j].gameObject, "hhhd");
                        if (locked)
                        {
                            NGUITools.SetActive(redDot, false);
                        }
                        else if (j >= trumpVo.pTrump.assist.Count)
                        {
                            if (Singleton<TrumpMode>.Instance.ReturnListCount(trumpVo.pTrump.assist) == 0)
                            {
                                NGUITools.SetActive(redDot, false);
                            }
                            else
                            {
                                NGUITools.SetActive(redDot, true);
                            }
                        }
                        else
                        {
                            NGUITools.SetActive(redDot, false);
                        }
                    }
                }
                else
                {
                    for (int k = 0; k < this.TeamList.Count; k++)
                    {
                        UISprite redDot = NGUITools.FindInChild<UISprite>(this.TeamList[k].gameObject, "hhhd");
                        NGUITools.SetActive(redDot, false);
                    }
                }
            }
        }

        private void SetTeamObjOpenState(uint OnlyID = 0u, List<uint> assist = null)
        {
            uint maxAssistCount = 0u;
            if (OnlyID != 0u)
            {
                // OnlyID is an instance Id. At 0, the limit stays 0 and all six slots are locked.
                maxAssistCount = Singleton<TrumpMode>.Instance.GetMaxAssistCount(OnlyID);
            }
            for (int i = 0; i < this.TeamList.Count; i++)
            {
                GameObject slot = this.TeamList[i];
                UISprite icon = NGUITools.FindInChild<UISprite>(slot, "icon");
                UISprite frame = NGUITools.FindInChild<UISprite>(slot, "bg/effect_background");
                Button btn = NGUITools.FindInChild<Button>(slot, null);
                GameObject effectGo = NGUITools.FindChild<GameObject>(slot, "effect");
                // For example, a limit of 2 locks slots at i = 2 to 5 and leaves 0 and 1 open.
                bool locked = maxAssistCount < (ulong)((long)(i + 1));
                NGUITools.SetActive(NGUITools.FindInChild<UISprite>(slot, "lock"), locked);
                // The effect is hidden first. It comes back only on unlocked, empty slots, and
                // filled or locked slots stay plain.
                effectGo.SetActive(false);
                if (assist == null)
                {
                    effectGo.SetActive(!locked);
                    slot.name = "0";
                    icon.atlas = null;
                    frame.atlas = null;
                    NGUITools.SetActive(frame, false);
                }
                else if (assist.Count > i)
                {
                    TrumpVo trumpById = Singleton<TrumpMode>.Instance.GetTrumpById(assist[i]);
                    // The slot is renamed with the assist's instance Id, so OnTeamItemClick can
                    // pass it to ChooseTrumpView. Empty slots are named "0".
                    slot.name = trumpById.Id.ToString();
                    icon.atlas = Singleton<ItemManager>.Instance.GetAtlasFromeIconId((uint)trumpById.SysTrump.icon);
                    frame.atlas = Singleton<AtlasManager>.Instance.GetAtlas("common");
                    icon.spriteName = trumpById.SysTrump.icon.ToString();
                    NGUITools.SetActive(frame, true);
                    // The frame name plus the int 1 concatenates as a string, so a "1" is appended
                    // to the frame sprite name.
                    frame.spriteName = UIUtils.getItemFrameNameByColor(trumpById.SysTrump.title) + 1;
                }
                else
                {
                    effectGo.SetActive(!locked);
                    slot.name = "0";
                    icon.atlas = null;
                    frame.atlas = null;
                    NGUITools.SetActive(frame, false);
                }
                this.SetTeamListRedTips();
                if (locked)
                {
                    // A locked slot only shows a message. An open slot opens the chooser through
                    // OnTeamItemClick.
                    btn.onClick = delegate (GameObject g)
                    {
                        MessageManager.Show(LanguageManager.GetWord("TrumpListView_2400"), MessageManager.ShowType.NORMAL, 0, null, null);
                    };
                }
                else
                {
                    btn.onClick = new UIWidgetContainer.VoidDelegate(this.OnTeamItemClick);
                }
            }
            for (long j = 1L; j <= 6L; j += 1L)
            {
                // Assist item 1 is never locked here. For example, a limit of 3 opens items 2 and
                // 3 and locks items 4 to 6 with their lock sprite and text.
                if (j > 1L)
                {
                    GameObject assistItem = NGUITools.FindChild<GameObject>(this.left2Panel, "assist/items/item" + j);
                    GameObject headIcon = NGUITools.FindChild<GameObject>(assistItem, "head/icon");
                    BoxCollider itemCollider = assistItem.GetComponent<BoxCollider>();
                    bool enabled = maxAssistCount >= (ulong)j;
                    headIcon.GetComponent<BoxCollider>().enabled = enabled;
                    itemCollider.enabled = enabled;
                    NGUITools.FindChild<GameObject>(assistItem, "head/suo").SetActive(maxAssistCount < (ulong)j);
                    NGUITools.FindChild<GameObject>(assistItem, "head/suotxt").SetActive(maxAssistCount < (ulong)j);
                }
            }
        }

        private void OnTeamItemClick(GameObject go)
        {
            // NowTrumpID, a sysTrump id, must resolve to a trump vo. Otherwise the click is
            // ignored.
            TrumpVo trumpVoByTrumpID = Singleton<TrumpMode>.Instance.GetTrumpVoByTrumpID(this.NowTrumpID);
            if (trumpVoByTrumpID == null)
            {
                return;
            }
            // The slot name is an instance Id, or "0" for an empty slot.
            Singleton<ChooseTrumpView>.Instance.OpenTheView(trumpVoByTrumpID, uint.Parse(go.name));
        }

        private void OnPetClick(GameObject obj)
        {
            // The click comes from head/icon, so going up two levels reaches the grid item, whose
            // name is the sysTrump id.
            obj = obj.transform.parent.parent.gameObject;
            this.trumpidSX = uint.Parse(obj.name);
            this.NowTrumpID = uint.Parse(obj.name);
            this.OnPetHeadClick(obj);
            this.ShowTrumpTeam(NowTrumpID);
            // In group mode, a click only picks the entry. Summoning and the sub-views belong to
            // the list mode.
            if (this.ViewNav == TrumpListViewNav.group)
            {
                return;
            }
            if (this.ViewNav == TrumpListViewNav.allpet)
            {
                if (this.subViewType == TrumpSubViewType.Yulan)
                {
                    uint trumpId = uint.Parse(obj.name);
                    SysTrumpVo sysTrump = BaseDataMgr.instance.GetDataById<SysTrumpVo>(trumpId);
                    // An ownable entry sends a summon request when the player's level reaches
                    // call_lvl. Below that level, a message is shown.
                    if (TrumpLogic.CanOwn(sysTrump))
                    {
                        if (sysTrump.call_lvl <= MeVo.instance.Level)
                        {
                            Singleton<TrumpControl>.Instance.SendSummonTrump(trumpId);
                        }
                        else
                        {
                            MessageManager.Show(LanguageManager.GetWord("TrumpListView_700"), MessageManager.ShowType.NORMAL, 0, null, null);
                        }
                    }
                    else
                    {
                        this.OnPetHeadClick(obj);
                    }
                    // The skills and attribute panel are updated for the clicked id, whether it is
                    // owned or not.
                    this.SkillsOpenView(trumpId);
                    this.attrpanel.Show();
                    this.attrpanel.OpenView(trumpId);
                }
                else if (this.subViewType == TrumpSubViewType.Shuxing)
                {
                    uint trumpId = uint.Parse(obj.name);
                    SysTrumpVo sysTrump = BaseDataMgr.instance.GetDataById<SysTrumpVo>(trumpId);
                    if (TrumpLogic.CanOwn(sysTrump))
                    {
                        if (sysTrump.call_lvl <= MeVo.instance.Level)
                        {
                            Singleton<TrumpControl>.Instance.SendSummonTrump(trumpId);
                        }
                        else
                        {
                            MessageManager.Show(LanguageManager.GetWord("TrumpListView_700"), MessageManager.ShowType.NORMAL, 0, null, null);
                        }
                    }
                    // The Shuxing sub-view has no left panel, so only the grid highlight and the
                    // attribute panel change.
                    this.setPetHeadHighlight(trumpId, true);
                    this.attrpanel.Show();
                    this.attrpanel.OpenView(trumpId);
                }
            }
        }

        private void OnPetHeadClick(GameObject go)
        {
            uint trumpId = 0u;
            if (null == go)
            {
                // With no argument, the first grid child is picked if it is active. An empty or
                // hidden first child gives 0, and 0 hides the left panel.
                if (this.grid.transform.childCount > 0 && this.grid.transform.GetChild(0).gameObject.activeSelf)
                {
                    trumpId = uint.Parse(this.grid.transform.GetChild(0).name);
                }
                this.trumpidSX = trumpId;
                this.NowTrumpID = trumpId;
                this.showLeftPetInfo(trumpId);
                this.ShowTrumpTeam(NowTrumpID);
                return;
            }
            trumpId = uint.Parse(go.transform.name);
            // Clicking the entry already shown skips the model reload. The null path above has no
            // such check and reloads.
            if (trumpId == this.lefTrumpId)
            {
                return;
            }
            this.showLeftPetInfo(trumpId);
        }

        private void showLeftPetInfo(uint trumpId)
        {
            if (trumpId == 0u)
            {
                this.left1Panel.SetActive(false);
                return;
            }
            this.left1Panel.SetActive(true);
            // The highlight is set before lefTrumpId changes, so a failure later in this method
            // still leaves the clicked item lit.
            this.setPetHeadHighlight(trumpId, true);
            NGUITools.SetActive(this.btn_Equip_hhhd, Singleton<TrumpEquipMode>.Instance.CheckEquipTips(Singleton<TrumpMode>.Instance.GetTrumpByTrumpId(trumpId)));
            this.lefTrumpId = trumpId;
            SysTrumpVo dataById = BaseDataMgr.instance.GetDataById<SysTrumpVo>(trumpId);
            NGUITools.FindInChild<UISprite>(this.left1Panel, "top/icon").spriteName = UIUtils.GetAttTypeImageName(dataById.type);
            UILabel nameLabel = NGUITools.FindInChild<UILabel>(this.left1Panel, "top/name");
            UILabel fightLabel = NGUITools.FindInChild<UILabel>(this.left1Panel, "fightValue");
            // An owned entry shows its real vo and the equip button. An entry that is not owned
            // gets a level-1 vo built from its config, so the name, fight value and model can
            // still be drawn.
            if (TrumpLogic.IsOwn(dataById))
            {
                this.trumpModelVo = Singleton<TrumpMode>.Instance.GetTrumpByTrumpId(trumpId);
                this.btnShow.SetActive(false);
                this.btnChangeName.SetActive(false);
                this.btnEquip.SetActive(true);
            }
            else
            {
                this.trumpModelVo = TrumpLogic.CreateTrumpVo(trumpId, 1, 0, 0);
                this.btnShow.SetActive(false);
                this.btnChangeName.SetActive(false);
                this.btnEquip.SetActive(false);
            }
            nameLabel.text = TrumpLogic.GetPetName(trumpModelVo.pTrump.evolution, trumpModelVo.Name, trumpModelVo.SysTrump.title);
            fightLabel.text = LanguageManager.GetWord("TrumpListView_800") + trumpModelVo.pTrump.fightPoint;
            // The model is loaded last, after trumpModelVo holds the entry it has to show.
            this.loadTrumpModel();
        }

        private void SetTrumpVoFightPoint(TrumpVo vo)
        {
            UILabel uILabel = NGUITools.FindInChild<UILabel>(this.left1Panel, "fightValue");
            // Only the fight label is refreshed. The model and the name stay as they are.
            uILabel.text = LanguageManager.GetWord("TrumpListView_800") + vo.pTrump.fightPoint;
        }

        private ulong GetFightPoint(TrumpVo vo)
        {
            // Sums the fight points of owned trumps whose instance Id is in vo.assist. For
            // example, assists 5 and 9, with 100 and 250 points, give 350.
            List<uint> assist = vo.assist;
            ulong totalFight = 0u;
            foreach (TrumpVo trump in Singleton<TrumpMode>.Instance.AllTrumps)
            {
                if (assist.Contains((uint)trump.Id))
                {
                    totalFight += trump.pTrump.fightPoint;
                }
            }
            return totalFight;
        }

        private void setPetHeadHighlight(uint trumpId, bool active)
        {
            // All highlights are cleared first, so at most one item stays lit. SetTrumpInfo calls
            // this for each item it builds, so the last item built stays lit until the pick code
            // lights its own.
            for (int i = 0; i < this.grid.transform.childCount; i++)
            {
                NGUITools.SetActive(NGUITools.FindInChild<UISprite>(this.grid.transform.GetChild(i).gameObject, "lightbg"), false);
            }
            // The path "id/lightbg" finds the grid child named by the sysTrump id. If no child has
            // that name, nothing is lit.
            GameObject gameObject = NGUITools.FindChild<GameObject>(this.grid.gameObject, trumpId + "/lightbg");
            if (gameObject != null)
            {
                gameObject.SetActive(active);
            }
        }

        /// <summary>
        /// Does the same work as showPetGroupInfo for a group name given directly rather than read
        /// from the tabs, and uses the fight text TrumpListView_2700.
        /// </summary>
        private void ShowOutGroup(string num)
        {
            this.groupName = num;
            PTrumpSet pTrumpSet = null;
            if (this.groupName != null)
            {
                TRUMP_GROUP_TYPE tRUMP_GROUP_TYPE = (TRUMP_GROUP_TYPE)int.Parse(this.groupName);
                pTrumpSet = Singleton<LingBaoGroupMode>.Instance.GetGroupData(tRUMP_GROUP_TYPE);
                this.curOperateGroup = tRUMP_GROUP_TYPE;
            }
            this.SetTrumpsInfo(TrumpListViewNav.group, false);
            this.UpdateChuZhanTag();
            // A missing set, or a set whose mainId is 0, leaves the leader slot empty.
            TrumpVo trumpVo = (pTrumpSet == null || pTrumpSet.mainId == 0u) ? null : Singleton<TrumpMode>.Instance.GetTrumpById(pTrumpSet.mainId);
            GameObject petSlot = NGUITools.FindChild<GameObject>(this.left2Panel, "leader/pet");
            this.SetTrumpInfo(petSlot, trumpVo, 0u);
            TrumpVo leadVo = trumpVo;
            this.UpdateTrumpGridLock((pTrumpSet == null) ? 0u : pTrumpSet.mainId);
            List<PKeyValue> list = (pTrumpSet == null) ? null : pTrumpSet.assistList;
            // Assist slots are filled by position key 1 to 6, not by list order, so gaps stay
            // empty.
            for (uint pos = 1u; pos <= 6L; pos += 1u)
            {
                PKeyValue pKeyValue = Singleton<TrumpMode>.Instance.FindFromListByPos(list, pos);
                petSlot = NGUITools.FindChild<GameObject>(this.left2Panel, "assist/items/item" + pos);
                trumpVo = ((pKeyValue != null) ? Singleton<TrumpMode>.Instance.GetTrumpById(pKeyValue.val) : null);
                this.SetTrumpInfo2(petSlot, trumpVo, pos);
            }
            UILabel uILabel = NGUITools.FindInChild<UILabel>(this.left2Panel, "assist/fightPoint");
            bool hasMain = pTrumpSet != null && pTrumpSet.mainId != 0u;
            NGUITools.SetActive(uILabel, hasMain);
            GameObject leaderSkills = NGUITools.FindChild<GameObject>(this.left2Panel, "leader/skills");
            leaderSkills.SetActive(hasMain);
            // The fight value is computed from the whole set's properties, weighted by the
            // leader's attack type and level.
            if (hasMain)
            {
                this.setBaseSkill(leaderSkills, leadVo);
                Dictionary<PropertyConst, int> trumpSetPropertyDic = TrumpLogic.GetTrumpSetPropertyDic(pTrumpSet);
                uILabel.text = string.Format(LanguageManager.GetWord("TrumpListView_2700"), GoodsConst.CalcFightPoint(trumpSetPropertyDic, leadVo.AttType, leadVo.pTrump.level, false, false));
            }
        }

        private void showAllPetRedPoint()
        {
            // The dot starts hidden and is switched on when any entry that is not closed for
            // display can be owned.
            NGUITools.SetActive(this.shuxinghhhd, false);
            foreach (SysTrumpVo sysTrump in TrumpLogic.SysTrumps)
            {
                if (GameConfig.IsDisplayClose(sysTrump.id, DisplayCloseType.Pet))
                {
                    continue;
                }

                if (TrumpLogic.CanOwn(sysTrump))
                {
                    NGUITools.SetActive(this.shuxinghhhd, true);
                }
            }
        }

        private void removeDelaySaveLingbaoGroup()
        {
            // Clear calls this so no DelaySaveLingBaoGroup timer fires after the view has closed.
            vp_Timer.CancelAll("DelaySaveLingBaoGroup");
        }

        private void DelaySaveLingBaoGroup()
        {
            // The method schedules itself again, so once started it repeats every saveLingBaoTime
            // seconds until it is cancelled.
            vp_Timer.In(this.saveLingBaoTime, new vp_Timer.Callback(this.DelaySaveLingBaoGroup), null);
        }

        private int SortList(TrumpVo a, TrumpVo b)
        {
            if (a.pTrump.level > b.pTrump.level)
            {
                if (a.SysTrump.title < b.SysTrump.title)
                {
                    return 1;
                }
                return -1;
            }
            else
            {
                return -1;
            }
        }

        private int SortTrumpList(TrumpVo a, TrumpVo b)
        {
            // The main trump sorts ahead of any other entry. Two entries that are both main,
            // meaning the same Id, fall through to 0 at the end.
            if (a.Id == Singleton<TrumpMode>.Instance.NowMainTrumpID && b.Id != Singleton<TrumpMode>.Instance.NowMainTrumpID)
            {
                return -1;
            }
            if (a.Id != Singleton<TrumpMode>.Instance.NowMainTrumpID && b.Id == Singleton<TrumpMode>.Instance.NowMainTrumpID)
            {
                return 1;
            }
            if (a.Id != Singleton<TrumpMode>.Instance.NowMainTrumpID && b.Id != Singleton<TrumpMode>.Instance.NowMainTrumpID)
            {
                // Higher title first. For example, titles 4 and 3 return -1, so a comes first.
                if (a.SysTrump.title > b.SysTrump.title)
                {
                    return -1;
                }
                else if (a.SysTrump.title == b.SysTrump.title)
                {
                    // Equal titles are ordered by fight point, highest first. For example, 900
                    // against 700 returns -1.
                    if (a.pTrump.fightPoint > b.pTrump.fightPoint)
                    {
                        return -1;
                    }
                    else if (a.pTrump.fightPoint == b.pTrump.fightPoint)
                    {
                        return 0;
                    }
                    else
                    {
                        return 1;
                    }
                }
                else
                {
                    // Here a has the lower title, so it sorts after b.
                    if (a.SysTrump.title > b.SysTrump.title)
                    {
                        return -1;
                    }
                    else if (a.SysTrump.title == b.SysTrump.title)
                    {
                        return 0;
                    }
                    else
                    {
                        return 1;
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// Returns true to hide an entry. Under All, titles up to 4 show; under Shenshou, titles
        /// above 4 show. For example, title 5 is hidden under All and shown under Shenshou.
        /// </summary>
        private bool PetFilterShenShouFunc(SysTrumpVo vo, PetShowType type)
        {
            if (type == PetShowType.All && vo.title <= 4)
            {
                return false;
            }
            if (type == PetShowType.Shenshou && vo.title > 4)
            {
                return false;
            }
            return true;
        }

        private void SortGroupTrump(List<TrumpVo> src, List<TrumpVo> clone)
        {
            // Without a set, clone keeps src's order.
            var set = Singleton<LingBaoGroupMode>.Instance.GetGroupData(this.curOperateGroup);
            if (set == null)
                return;
          
            clone.Sort((a, b) =>
            {
                if (a == b)
                {
                    return 0;
                }
                // The set's leader comes first, then assists by slot key, then assists ahead of
                // non-assists, then the original order from src. For example, leader 7 and assists
                // 3 at key 1 and 9 at key 2 give 7, 3, 9, then the rest as in src.
                if (a.pTrump.id == set.mainId)
                {
                    return -1;
                }
                if (b.pTrump.id == set.mainId)
                {
                    return 1;
                }

                PKeyValue aa = Singleton<TrumpMode>.Instance.FindFromList(set.assistList, a.pTrump.id);
                PKeyValue bb = Singleton<TrumpMode>.Instance.FindFromList(set.assistList, b.pTrump.id);
                if (aa != null && bb != null)
                {
                    return aa.key < bb.key ? -1 : 1;
                }
                else if (aa != null && bb == null)
                {
                    return -1;
                }
                else if (aa == null && bb != null)
                {
                    return 1;
                }

                // IndexOf scans the list, so this tie-break costs time linear in the list length
                // on each comparison.
                int oriA = src.IndexOf(a);
                int oriB = src.IndexOf(b);
                if (oriA != oriB)
                {
                    return oriA < oriB ? -1 : 1;
                }

                return 0;
            });
        }

		private bool FilterType(SysTrumpVo vo, PetShowType type)
		{
			// All passes any entry, Physic passes type 1, Magic passes type 2, and any other
			// filter passes none.
			if (type == PetShowType.All)
			{
				return true;
			}
			if (type == PetShowType.Physic)
			{
				return vo.type == 1;
			}
			if (type == PetShowType.Magic)
			{
				return vo.type == 2;
			}
			return false;
		}

        private void UpdateStars(GameObject stars, int star)
        {
            int rowSize = 5;
            string baseSprite = "star03";
            string[] tierSprites = new string[]
            {
                "star07",
                "star08",
                "star05",
                "star06"
            };
            // Stars come in rows of 5 and the tier picks the sprite set. For example star=7 gives
            // tier (7+4)/5-1 = 1, so the lit sprite is "star08", and the unlit sprite is tierSprites[0]
            // = "star07". star=0 or star=5 gives tier 0, which uses "star03" for unlit stars.
            int tier = Math.Max((star + rowSize - 1) / rowSize - 1, 0);
            // The tier is capped at the last entry. For example, star=25 gives (29/5)-1 = 4, which
            // is capped to 3, so the lit sprite is "star06" and the unlit one tierSprites[2].
            if (tier >= tierSprites.Length)
            {
                tier = tierSprites.Length - 1;
            }
            string spriteName = (tier > 0) ? tierSprites[tier - 1] : baseSprite;
            // For example, star=7 lights 2 stars. star=10 gives 0, which becomes 5 so that a full
            // row shows as all lit.
            int litCount = star % rowSize;
            if (litCount == 0 && star != 0)
            {
                litCount = 5;
            }
            for (int i = 1; i <= rowSize; i++)
            {
                UISprite uISprite = NGUITools.FindInChild<UISprite>(stars, i.ToString());
                if (i <= litCount)
                {
                    uISprite.spriteName = tierSprites[tier];
                }
                else
                {
                    uISprite.spriteName = spriteName;
                }
            }
        }

		private void SetTrumpInfo(GameObject petobj, TrumpVo trump, uint pos)
		{
			GameObject itemGo = NGUITools.FindChild<GameObject>(petobj, "head");
			// TeamItem records the slot's content as instance id and position, with 0 for the
			// leader. OnDragTrumpEnd and FindGameObjectFromTeam read it back.
			TeamItem teamItem = NGUITools.AddMissingComponent<TeamItem>(petobj);
			teamItem.id = ((trump == null) ? 0u : trump.pTrump.id);
			teamItem.pos = pos;
			UISprite itemIcon = NGUITools.FindInChild<UISprite>(petobj, "head/icon");
			GameObject levelGo = NGUITools.FindChild<GameObject>(petobj, "level");
			UILabel levelLabel = NGUITools.FindInChild<UILabel>(petobj, "level/label");
			UISprite attackType = NGUITools.FindInChild<UISprite>(petobj, "head/attackType");
			GameObject starsGo = NGUITools.FindChild<GameObject>(petobj, "stars");
			UISprite effectBg = NGUITools.FindInChild<UISprite>(petobj, "head/effectObj");
			bool hasTrump = trump != null;
			levelGo.SetActive(hasTrump);
			NGUITools.SetActive(attackType, hasTrump);
			starsGo.SetActive(hasTrump);
			NGUITools.FindChild<GameObject>(petobj, "head/pzk").SetActive(hasTrump);
			NGUITools.SetActive(effectBg, hasTrump);
			// A filled slot gets a drag source that clones its icon, so its trump can be moved to
			// another slot. An empty slot has its drag source removed.
			if (hasTrump)
			{
				Singleton<ItemManager>.Instance.InitItemByUId(itemGo, trump.pTrump.id, ItemType.Trump);
				this.UpdateStars(starsGo, trump.pTrump.evolution);
				attackType.spriteName = ((trump.SysTrump.type == 1) ? "chongwu_wg" : "chongwu_fg");
				levelLabel.text = Singleton<TrumpMode>.Instance.GetTrumplevel(trump.pTrump);
				effectBg.spriteName = UIUtils.getItemFrameNameByColor(trump.SysTrump.title) + 1;
				MyUIDragDropItem myUIDragDropItem = NGUITools.AddMissingComponent<MyUIDragDropItem>(itemIcon.gameObject);
				myUIDragDropItem.cloneOnDrag = true;
				myUIDragDropItem.onDragCloneStart = new MyUIDragDropItem.OnDragCloneStartFunc(this.OnDragTrumpStart);
				myUIDragDropItem.onDragCloneEnd = new MyUIDragDropItem.OnDragCloneEndFunc(this.OnDragTrumpEnd);
			}
			else
			{
				effectBg.spriteName = string.Empty;
				itemIcon.spriteName = string.Empty;
				NGUITools.RemoveComponent<MyUIDragDropItem>(itemIcon.gameObject);
			}

            // The container makes the slot a drop target, and OnDragTrumpEnd reads that target's
            // TeamItem.
            NGUITools.AddMissingComponent<UIDragDropContainer>(petobj);
        }

		private void SetTrumpInfo2(GameObject petobj, TrumpVo trump, uint pos)
		{
			GameObject itemGo = NGUITools.FindChild<GameObject>(petobj, "head");
			TeamItem teamItem = NGUITools.AddMissingComponent<TeamItem>(petobj);
			teamItem.id = ((trump == null) ? 0u : trump.pTrump.id);
			teamItem.pos = pos;
			UISprite itemIcon = NGUITools.FindInChild<UISprite>(petobj, "head/icon");
			GameObject levelGo = NGUITools.FindChild<GameObject>(petobj, "level");
			UILabel levelLabel = NGUITools.FindInChild<UILabel>(petobj, "level/label");
			UISprite attackType = NGUITools.FindInChild<UISprite>(petobj, "head/attackType");
			GameObject starsGo = NGUITools.FindChild<GameObject>(petobj, "stars");
			UISprite effectBg = NGUITools.FindInChild<UISprite>(petobj, "head/effectObj");
			bool hasTrump = trump != null;
			// Unlike SetTrumpInfo, level, attack type and stars stay hidden even on a filled slot,
			// although their values are still written.
			levelGo.SetActive(false);
			NGUITools.SetActive(attackType, false);
			starsGo.SetActive(false);
			NGUITools.FindChild<GameObject>(petobj, "head/pzk").SetActive(hasTrump);
			NGUITools.SetActive(effectBg, hasTrump);
			if (hasTrump)
			{
				Singleton<ItemManager>.Instance.InitItemByUId(itemGo, trump.pTrump.id, ItemType.Trump);
				this.UpdateStars(starsGo, trump.pTrump.evolution);
				attackType.spriteName = ((trump.SysTrump.type == 1) ? "chongwu_wg" : "chongwu_fg");
				levelLabel.text = Singleton<TrumpMode>.Instance.GetTrumplevel(trump.pTrump);
				MyUIDragDropItem myUIDragDropItem = NGUITools.AddMissingComponent<MyUIDragDropItem>(itemIcon.gameObject);
				effectBg.spriteName = UIUtils.getItemFrameNameByColor(trump.SysTrump.title) + 1;
				myUIDragDropItem.cloneOnDrag = true;
				myUIDragDropItem.onDragCloneStart = new MyUIDragDropItem.OnDragCloneStartFunc(this.OnDragTrumpStart);
				myUIDragDropItem.onDragCloneEnd = new MyUIDragDropItem.OnDragCloneEndFunc(this.OnDragTrumpEnd);
			}
			else
			{
				effectBg.spriteName = string.Empty;
				itemIcon.spriteName = string.Empty;
				NGUITools.RemoveComponent<MyUIDragDropItem>(itemIcon.gameObject);
			}
            NGUITools.AddMissingComponent<UIDragDropContainer>(petobj);
        }

        private GameObject FindGameObjectFromTeam(uint id)
        {
            GameObject gameObject = NGUITools.FindChild<GameObject>(this.left2Panel, "leader/pet");
            // The leader slot is checked before assist items 1 to 6. An id of 0 matches the first
            // empty slot in that order.
            if (gameObject.GetComponent<TeamItem>().id == id)
            {
                return gameObject;
            }
            for (uint pos = 1u; pos <= 6L; pos += 1u)
            {
                gameObject = NGUITools.FindChild<GameObject>(this.left2Panel, "assist/items/item" + pos);
                if (gameObject.GetComponent<TeamItem>().id == id)
                {
                    return gameObject;
                }
            }
            return null;
        }

        private void OnDragTrumpEnd(GameObject go, GameObject dropContainer)
        {
            TrumpItem trumpItem = go.GetComponent<TrumpItem>();
            // Icons from the grid carry TrumpItem. A dragged icon without it came from a team
            // slot, whose object is looked up by id.
            bool srcFromTeam = trumpItem == null;
            // The name was set to the instance id by OnDragTrumpStart.
            uint id = uint.Parse(go.name);
            GameObject srcGo = srcFromTeam ? this.FindGameObjectFromTeam(id) : null;
            TeamItem teamItem = dropContainer.GetComponent<TeamItem>();
            uint tarId = teamItem.id;
            bool isLeaderUI = teamItem.pos == 0u;
            PTrumpSet set = Singleton<LingBaoGroupMode>.Instance.GetGroupData(this.curOperateGroup);
            bool srcIsLeader = set != null && id == set.mainId;
            // Dropping an entry onto the slot that already holds it does nothing.
            if (id == tarId)
            {
                return;
            }
            if (set == null)
            {
                // With no set yet, only a drop on the leader slot is allowed, and it creates the
                // set.
                if (!isLeaderUI)
                {
                    MessageManager.Show(LanguageManager.GetWord("TrumpListView_2900"), MessageManager.ShowType.NORMAL, 0, null, null);
                    return;
                }
                set = Singleton<LingBaoGroupMode>.Instance.CreateGorup(this.curOperateGroup);
            }
            else
            {
                if (isLeaderUI)
                {
                    uint maxCount = Singleton<TrumpMode>.Instance.GetMaxAssistCount(id);
                    // A new leader with a lower assist limit asks for confirmation first. For
                    // example, 4 assists against a limit of 3 show the alert with 3, and the
                    // change is applied only on OK.
                    if (set.assistList.Count > maxCount)
                    {
                        ConfirmMgr.Instance.ShowCommonAlert(string.Format(LanguageManager.GetWord("TrumpListView_3000") , maxCount), "OK_CANCEL", delegate
                        {
                            this.RequestChangeTeam(set, srcGo, dropContainer, id, tarId, srcFromTeam, isLeaderUI, teamItem.pos);
                        }, string.Empty, null, string.Empty);
                        return;
                    }
                }
                else if (srcIsLeader && tarId == 0)
                {
                    MessageManager.Show(LanguageManager.GetWord("TrumpListView_3100"), MessageManager.ShowType.NORMAL, 0, null, null);
                    return;
                }
            }
            this.RequestChangeTeam(set, srcGo, dropContainer, id, tarId, srcFromTeam, isLeaderUI, teamItem.pos);
        }

        private void RequestChangeTeam(PTrumpSet set, GameObject src, GameObject tar, uint srcId, uint targetId, bool fromTeam, bool isToLeader, uint pos)
        {
            // All edits go to a clone, so the set held by LingBaoGroupMode is not changed here.
            set = Singleton<TrumpMode>.Instance.ClonePTrumpSet(set);
            TrumpVo trump = Singleton<TrumpMode>.Instance.GetTrumpById(srcId);
            // The target slot is redrawn with the dragged trump first, and the source slot, when
            // the drag came from the team, with the target's old content.
            this.SetTrumpInfo2(tar, trump, pos);
            PKeyValue pKeyValue = Singleton<TrumpMode>.Instance.FindFromList(set.assistList, srcId);
            PKeyValue tarKey = Singleton<TrumpMode>.Instance.FindFromList(set.assistList, targetId);
            if (fromTeam)
            {
                trump = Singleton<TrumpMode>.Instance.GetTrumpById(targetId);
                this.SetTrumpInfo2(src.transform.gameObject, trump, (tarKey != null) ? tarKey.key : 0u);
                // A source in the assist list takes the target's trump, or is removed when the
                // target was empty. A source that is not an assist was the leader, so the leader
                // becomes the target's trump.
                if (pKeyValue != null)
                {
                    if (targetId == 0u)
                    {
                        Singleton<TrumpMode>.Instance.RemoveFromList(set.assistList, pKeyValue);
                    }
                    else
                    {
                        pKeyValue.val = targetId;
                    }
                }
                else
                {
                    set.mainId = targetId;
                }
            }
            // The destination gets the dragged trump as leader, as the existing entry's value, or
            // as a new entry at pos.
            if (isToLeader)
            {
                set.mainId = srcId;
            }
            else if (tarKey != null)
            {
                tarKey.val = srcId;
            }
            else
            {
                tarKey = new PKeyValue();
                tarKey.key = pos;
                tarKey.val = srcId;
                set.assistList.Add(tarKey);
            }
            uint maxAssistCount = Singleton<TrumpMode>.Instance.GetMaxAssistCount(set.mainId);
            bool keyOverLimit = false;
            foreach (PKeyValue entry in set.assistList)
            {
                if (entry.key > maxAssistCount)
                {
                    keyOverLimit = true;
                    break;
                }
            }
            // The assists are cut to the leader's limit, keeping list order by position and
            // renumbering keys from 1. For example, with a limit of 2 and keys 1 and 3, key 3
            // exceeds 2, so both are kept as keys 1 and 2.
            if (set.assistList.Count > maxAssistCount || keyOverLimit)
            {
                Singleton<TrumpMode>.Instance.SortByPos(set.assistList);
                List<PKeyValue> list = new List<PKeyValue>();
                uint newKey = 1u;
                foreach (PKeyValue entry in set.assistList)
                {
                    list.Add(entry);
                    entry.key = newKey;
                    newKey += 1u;
                    if (newKey > maxAssistCount)
                    {
                        break;
                    }
                }
                set.assistList = list;
            }
        }

        private uint SetTrumpInfo(TrumpListViewNav type, SysTrumpVo sysTrump, int num, bool own, Transform paret, bool IsOwn = false, uint id = 0u)
        {
          
            GameObject petobj;
            // Child num is reused when it exists; otherwise the template is cloned and parented to
            // the grid at unit scale.
            if (num >= paret.transform.childCount)
            {
                petobj = UnityEngine.Object.Instantiate<GameObject>(this.gridItemBase);
                petobj.transform.parent = paret.transform;
                petobj.transform.localScale = Vector3.one;
            }
            else
            {
                petobj = paret.transform.GetChild(num).gameObject;
            }
            GameObject itemGo = NGUITools.FindChild<GameObject>(petobj, "head");
            UISprite itemIcon = NGUITools.FindInChild<UISprite>(petobj, "head/icon");
            // Drag is turned off and the collider turned on at the start, so a reused item does
            // not keep the state of its last build. Group mode turns drag on again further down.
            MyUIDragDropItem @do = itemIcon.gameObject.GetComponent<MyUIDragDropItem>();
            if (@do != null)
            {
                @do.enabled = false;
            }
            itemIcon.GetComponent<BoxCollider>().enabled = true;
            // The instance id stored here is 0 for entries that are not owned. UpdateChuZhanTag
            // and OnDragTrumpStart read it.
            NGUITools.AddMissingComponent<TrumpItem>(itemIcon.gameObject).id = id;
            UISlider uISlider = NGUITools.FindInChild<UISlider>(petobj, "stone");
            UILabel stoneLabel = NGUITools.FindInChild<UILabel>(petobj, "stone/num");
            GameObject levelGo = NGUITools.FindChild<GameObject>(petobj, "level");
            UILabel levelLabel = NGUITools.FindInChild<UILabel>(petobj, "level/label");
            UISprite attackType = NGUITools.FindInChild<UISprite>(petobj, "head/attackType");
            GameObject starsGo = NGUITools.FindChild<GameObject>(petobj, "stars");
            GameObject upTips = NGUITools.FindChild<GameObject>(petobj, "uptipsTemplate");
            GameObject redDot = NGUITools.FindChild<GameObject>(petobj, "hhhd");
            UISprite tag = NGUITools.FindInChild<UISprite>(petobj, "tag");
            itemIcon.GetComponent<Button>().onClick = new UIWidgetContainer.VoidDelegate(OnPetClick);
            // The check uses the name before the rename below. A reused item already in the list
            // matches itself and is not added twice, while a fresh clone is added.
            if (!this.BtnGoList.Find(o => o.name == petobj.name))
            {
                this.BtnGoList.Add(petobj);
            }

            petobj.SetActive(true);
          
            petobj.name = sysTrump.id.ToString();
            this.setPetHeadHighlight(sysTrump.id, true);
            UISprite stoneForeground = NGUITools.FindInChild<UISprite>(petobj, "stone/foreground");
            stoneForeground.GetComponent<TweenAlpha>().enabled = false;
            this.setGridItemChuZhan(petobj, false);
          
            attackType.spriteName = ((sysTrump.type == 1) ? "chongwu_wg" : "chongwu_fg");
            // Entries passed with own false, and ownable ones, are drawn greyed with a soul-stone
            // bar. Only ownable ones get the red dot.
            if (!own || TrumpLogic.CanOwn(sysTrump))
            {
                NGUITools.SetActive(tag, false);
                Singleton<ItemManager>.Instance.InitItem(itemGo, sysTrump.id, ItemType.Trump, null, true);
                itemIcon.IsGray = true;
                redDot.SetActive(TrumpLogic.CanOwn(sysTrump));

                levelGo.SetActive(false);
				starsGo.SetActive(false);
				upTips.SetActive(false);
				uISlider.SetActive(true);
				int goodsCountInBag = Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)sysTrump.soul_id, -1);
				int needStone = TrumpLogic.GetNeedStone(sysTrump, 0u, false);
				// The bar shows soul stones against need. For example, 12 of 30 gives 0.4 and the
				// text "12/30".
				uISlider.value = goodsCountInBag / (float)needStone;
				stoneLabel.text = goodsCountInBag + "/" + needStone;
				// For an ownable entry, the count text is replaced by a level requirement when
				// call_lvl is above the player's level, and by a ready text otherwise.
				if (TrumpLogic.CanOwn(sysTrump))
				{
					if (sysTrump.call_lvl > MeVo.instance.Level)
					{
						stoneLabel.text = string.Format(LanguageManager.GetWord("TrumpListView_900"), sysTrump.call_lvl);
					}
					else
					{
						stoneLabel.text = LanguageManager.GetWord("TrumpListView_400");
					}
					if (TrumpLogic.CanOwn2(sysTrump))
					{
						stoneForeground.GetComponent<TweenAlpha>().enabled = true;
						// The first item for which CanOwn2 holds becomes the guide button, and
						// later ones do not replace it.
						if (this.guideButton == null)
						{
							this.guideButton = petobj.GetComponent<Button>();
						}
					}
				}
			}
			else
			{
                TrumpVo exitTrump = Singleton<TrumpMode>.Instance.GetTrumpById(id);
                PTrump pTrump = exitTrump.pTrump;
                // The grid tag marks the current main trump.
                if(exitTrump.Id == Singleton<TrumpMode>.Instance.NowMainTrumpID)
                     NGUITools.SetActive(tag, true);
                else
                    NGUITools.SetActive(tag, false);

                redDot.SetActive(false);
				Singleton<ItemManager>.Instance.InitItemByUId(itemGo, pTrump.id, ItemType.Trump);
				itemIcon.IsGray = false;
				NGUITools.SetActive(attackType, true);
				levelGo.SetActive(true);
				starsGo.SetActive(true);
				this.UpdateStars(starsGo, pTrump.evolution);
				// The upgrade hint shows when the entry can level up, evolve, or has an equip tip.
				upTips.SetActive(TrumpLogic.CanUpgradeOrTopo(pTrump) || TrumpLogic.CanEvolve(pTrump) || Singleton<TrumpEquipMode>.Instance.CheckEquipTips(exitTrump));
				levelLabel.text = Singleton<TrumpMode>.Instance.GetTrumplevel(pTrump);
				uISlider.SetActive(false);
				if (type == TrumpListViewNav.group)
				{
					// Only group mode lets owned entries be dragged into lineup slots.
					MyUIDragDropItem myUIDragDropItem = NGUITools.AddMissingComponent<MyUIDragDropItem>(itemIcon.gameObject);
					myUIDragDropItem.enabled = true;
					myUIDragDropItem.cloneOnDrag = true;
					myUIDragDropItem.onDragCloneStart = new MyUIDragDropItem.OnDragCloneStartFunc(this.OnDragTrumpStart);
					myUIDragDropItem.onDragCloneEnd = new MyUIDragDropItem.OnDragCloneEndFunc(this.OnDragTrumpEnd);
					if (Singleton<LingBaoGroupMode>.Instance.getPetHp(this.curTrumpType, pTrump.id) <= 0u)
					{
						itemIcon.IsGray = true;
						// The collider is enabled again when this item is next built, at the
						// top of this method.
						itemIcon.GetComponent<BoxCollider>().enabled = false;
					}
					else
					{
						itemIcon.IsGray = false;
					}
				}
			}
			// Returns the sysTrump id, which is also the item's new name, for ShowTrumpIdList.
			return sysTrump.id;
        }

        private void loadTrumpModel()
        {
            if (this.petDisplay != null)
            {
                this.petDisplay.Dispose();
                this.petDisplay = null;
            }
            // The load callback is attached before the display is created. onTrumpModelLoadBack
            // removes it again once it runs.
            this.trumpModelVo.ModelLoadCallBack += new Action<BaseDisplay>(this.onTrumpModelLoadBack);
            this.petDisplay = PetDisplay.CreatePet(this.trumpModelVo);
        }

        public void OpenToSelectPet(TRUMP_GROUP_TYPE type, Action callBack = null)
        {
            selectPetCallBack = callBack;
            // The callback runs at once, before the lineup type is looked at.
            if (selectPetCallBack != null)
            {
                selectPetCallBack();
            }
            this.curTrumpType = type;
            // Only the Temp type clears its temporary data and opens the screen in group mode.
            // Other types only subscribe to lineup updates and return.
            if (this.curTrumpType == TRUMP_GROUP_TYPE.Temp)
            {
                Singleton<LingBaoGroupMode>.Instance.clearTempVO();
            }
            else
            {
                this.registerDouZhanFaChang();
                return;
            }
            // The mode is set before TrumpView opens, so resetOpenType sees group on that open.
            this.SetOpenViewNav(TrumpListViewNav.group);
            this.curType = OpenType.SelectPet;
            Singleton<TrumpView>.Instance.OpenView(true, 0);
        }

        private void onTrumpModelLoadBack(BaseDisplay go)
        {
            // The loaded display replaces the one CreatePet returned.
            this.petDisplay = (PetDisplay)go;
            go.GetVo().ModelLoadCallBack -= new Action<BaseDisplay>(this.onTrumpModelLoadBack);
            // If the view closed while the model was loading, the display is disposed and nothing
            // is attached.
            if (!base.IsOpened)
            {
                go.Dispose();
                return;
            }
            this.setModel();
        }

        private void setModel()
        {
            // Spin acts on the model's first child, so dragging over the container turns the
            // model.
            this.modelSpin.target = this.petDisplay.GoBase.transform.GetChild(0);
            this.modelSpin.speed = 3f;
            this.petDisplay.GoBase.transform.parent = this.modelContianer.transform;
            int y = TrumpView.ModelDisplayYOffset(this.trumpModelVo.SysTrump.id);
            // The height is the config's show_high plus an offset for this sysTrump id.
            this.petDisplay.GoBase.transform.localPosition = new Vector3(0f, this.trumpModelVo.SysTrump.show_high + y, 0f);
            this.petDisplay.GoBase.transform.localRotation = Quaternion.Euler(this.petDisplay.GoBase.transform.localRotation.x, this.trumpModelVo.SysTrump.show_angle, this.petDisplay.GoBase.transform.localRotation.z);
            this.petDisplay.GoBase.transform.localScale = new Vector3(this.trumpModelVo.SysTrump.model_radio2, this.trumpModelVo.SysTrump.model_radio2, this.trumpModelVo.SysTrump.model_radio2);
            NGUITools.SetLayer(this.petDisplay.GoBase, LayerMask.NameToLayer("Mode"));
            // The model's own collider is turned off. Clicks on the area go to modelContianer's
            // button and onModelClick.
            this.petDisplay.BoxCollider.enabled = false;
            this.StopPlayingAction = false;
            this.PlayModelAction();
        }

        private void onModelClick(GameObject go)
        {
            // A click stops the timed chain for good. The random action then plays alone.
            this.StopPlayingAction = true;
            if (!Singleton<TrumpView>.Instance.IsOpened)
            {
                return;
            }
            if (this.petDisplay != null && this.petDisplay.GoBase != null && this.trumpModelVo != null)
            {
                // Random.Range with int bounds excludes the upper bound, so index 0 or 1 is
                // picked.
                int action = this.actionArr[UnityEngine.Random.Range(0, this.actionArr.Length)];
                this.petDisplay.Controller.ACTControler.SetState(action);
            }
        }

        private void PlayModelAction()
        {
            // Starts the chain: "attack1" now, "attack2" after 3 s, then "arder1" 5 s later, 8 s
            // in all. Each step checks again that the chain is not stopped, the view is open and
            // the display still exists.
            if (!this.StopPlayingAction)
            {
                if (!Singleton<TrumpView>.Instance.IsOpened)
                {
                    return;
                }
                if (this.petDisplay != null && this.petDisplay.GoBase != null && this.trumpModelVo != null)
                {
                    if (this.petDisplay.Controller != null)
                    {
                        this.petDisplay.Controller.ACTControler.SetImmediately("attack1");
                        CoroutineManager.StartCoroutine(this.StarPlayAttack2Action(), true);
                    }
                }
            }
        }

        private IEnumerator StarPlayAttack2Action()
        {
          
            yield return new WaitForSeconds(3f);
            this.PlayAttack2Action();
        }

        private void PlayAttack2Action()
        {
            if (!this.StopPlayingAction)
            {
                if (!Singleton<TrumpView>.Instance.IsOpened)
                {
                    return;
                }
                if (this.petDisplay != null && this.petDisplay.GoBase != null && this.trumpModelVo != null)
                {
                    if (this.petDisplay.Controller != null)
                    {
                        this.petDisplay.Controller.ACTControler.SetImmediately("attack2");
                        CoroutineManager.StartCoroutine(this.StarPlayAroundAction(), true);
                    }
                }
            }
        }

        private IEnumerator StarPlayAroundAction()
        {
            yield return new WaitForSeconds(5f);
            this.PlayIdleAction();
        }

        private void PlayIdleAction()
        {
            if (!this.StopPlayingAction)
            {
                if (!Singleton<TrumpView>.Instance.IsOpened)
                {
                    return;
                }
                if (this.petDisplay != null && this.petDisplay.GoBase != null && this.trumpModelVo != null)
                {
                    // Entries in NotAroundActionTrumpList end the chain after "attack2".
                    if (this.NotAroundActionTrumpList.Contains(this.NowTrumpID))
                    {
                        return;
                    }
                    if (this.petDisplay.Controller != null)
                    {
                        this.petDisplay.Controller.ACTControler.SetImmediately("arder1");
                    }
                }
            }
        }

        public void resetScrollViewPosition()
        {
            this.scrollView.ResetPosition();
        }

        private void OnDragTrumpStart(GameObject go, GameObject cloneGo)
        {
            uint trumpId = 0u;
            TrumpItem component = go.GetComponent<TrumpItem>();
            if (component != null)
            {
                trumpId = component.id;
            }
            else
            {
                // A team slot icon sits at head/icon, so its slot, which carries the TeamItem, is
                // two levels up.
                trumpId = go.transform.parent.parent.GetComponent<TeamItem>().id;
            }
            // Naming the clone with the instance id lets OnDragTrumpEnd parse it back.
            cloneGo.name = trumpId.ToString();
        }

        private void setPetItemChuZhanUI(uint trumpId, bool boo)
        {
            // The item is looked up by name anywhere under the scroll view. If no item has that
            // name, nothing is changed.
            GameObject gameObject = NGUITools.FindChild<GameObject>(this.scrollView.gameObject, trumpId.ToString());
            if (gameObject != null)
            {
                this.setGridItemChuZhan(gameObject, boo);
            }
        }

        private void setGridItemChuZhan(GameObject petObj, bool boo)
        {
            NGUITools.FindChild<GameObject>(petObj, "head/tag").SetActive(boo);
        }

        private void onGroupHeadClick(GameObject go)
        {
            TrumpContainer component = go.GetComponent<TrumpContainer>();
            // Clearing a filled head empties its container, removes the grid tag and writes the
            // group data again.
            if (component != null && component.trumpVo != null)
            {
                this.setPetItemChuZhanUI(component.trumpVo.trumpId, false);
                component.setTrumpVO(null, false);
                this.setGroupdata();
            }
        }

        private void setGroupdata()
        {
            this.IsGroupDataChange = true;
            LingBaoGroupVO lingBaoGroupVO = this.curGroupVO;
            // Walks the group's rows and columns. Row i, column j maps to child "{i+1}/head{j+1}";
            // for example, i=0, j=2 gives "1/head3".
            for (int i = 0; i < lingBaoGroupVO.group.Count; i++)
            {
                for (int j = 0; j < lingBaoGroupVO.group[i].Count; j++)
                {
                    GameObject gameObject = NGUITools.FindChild<GameObject>(this.left2Panel, string.Concat(new object[]
					{
						i + 1,
						"/head",
						j + 1
					}));
                    // The container is added if missing, so each head always yields one. The
                    // lingbaoID it writes is the container's trump Id, or 0 when the head is
                    // empty.
                    TrumpContainer trumpContainer = NGUITools.AddMissingComponent<TrumpContainer>(gameObject).initContainer(0.5f);
                    if (trumpContainer != null && trumpContainer.trumpVo != null)
                    {
                        lingBaoGroupVO.group[i][j].lingbaoID = TrumpVo.long2int(trumpContainer.trumpVo.Id);
                    }
                    else
                    {
                        lingBaoGroupVO.group[i][j].lingbaoID = 0u;
                    }
                }
            }
        }

        private void UpdateTrumpGridLock(uint id)
        {
            // A leader id of 0 still asks GetMaxAssistCount, so the locks follow whatever limit it
            // returns for 0.
            uint maxAssistCount = Singleton<TrumpMode>.Instance.GetMaxAssistCount(id);
            for (long pos = 1; pos <= 6; pos += 1)
            {
                // Item 1 is left open. For example, a limit of 4 opens items 2 to 4 and locks 5
                // and 6.
                if (pos > 1L)
                {
                    GameObject assistItem = NGUITools.FindChild<GameObject>(this.left2Panel, "assist/items/item" + pos);
                    GameObject headIcon = NGUITools.FindChild<GameObject>(assistItem, "head/icon");
                    BoxCollider itemCollider = assistItem.GetComponent<BoxCollider>();
                    bool enabled = maxAssistCount >= (ulong)pos;
                    headIcon.GetComponent<BoxCollider>().enabled = enabled;
                    itemCollider.enabled = enabled;
                    NGUITools.FindChild<GameObject>(assistItem, "head/suo").SetActive(maxAssistCount < (ulong)pos);
                    NGUITools.FindChild<GameObject>(assistItem, "head/suotxt").SetActive(maxAssistCount < (ulong)pos);
                }
            }
        }

        private GameObject FindNullGrid()
        {
            GameObject gameObject = NGUITools.FindChild<GameObject>(this.left2Panel, "leader/pet");
            PTrumpSet groupData = Singleton<LingBaoGroupMode>.Instance.GetGroupData(this.curOperateGroup);
            // With no leader, the leader slot is the first free place.
            if (groupData == null || groupData.mainId == 0u)
            {
                return gameObject;
            }
            uint maxAssistCount = Singleton<TrumpMode>.Instance.GetMaxAssistCount(groupData.mainId);
            // For example, a limit of 3 with 3 assists already set gives null. With 2 assists, the
            // first item whose TeamItem id is 0 is returned.
            if (maxAssistCount <= (ulong)((long)groupData.assistList.Count))
            {
                return null;
            }
            for (uint pos = 1u; pos <= 6L; pos += 1u)
            {
                gameObject = NGUITools.FindChild<GameObject>(this.left2Panel, "assist/items/item" + pos);
                if (gameObject.GetComponent<TeamItem>().id == 0u)
                {
                    return gameObject;
                }
            }
            return null;
        }

        private void ChangeBtnFight()
        {
            UILabel label = NGUITools.FindInChild<UILabel>(this.btnFight.gameObject, "disable/gray");
            // The fight button is usable for a group whose tab tag is hidden and greyed for the
            // group that already shows its tag. A groupName other than "1" or "2" leaves the
            // button as it is.
            if (this.groupName == "1" && !this.groupToggles[0].FindChild("tag").activeSelf)
            {
                NGUITools.SetActive(this.btnFight.GetComponent<Button>().disable, false);
                NGUITools.SetActive(label, false);
                NGUITools.SetActive(this.btnFight.GetComponent<Button>().label, true);
                this.btnFight.GetComponent<Collider>().enabled = true;
                this.btnFight.GetComponent<Button>().label.text = LanguageManager.GetWord("TrumpListView_3200");
            }
            else if (this.groupName == "1" && this.groupToggles[0].FindChild("tag").activeSelf)
            {
                NGUITools.SetActive(this.btnFight.GetComponent<Button>().disable, true);
                NGUITools.SetActive(label, true);
                NGUITools.SetActive(this.btnFight.GetComponent<Button>().label, false);
                // In the greyed state the button's collider is turned off, so it takes no clicks,
                // and the disabled sprite is sized to 140 by 42.
                this.btnFight.GetComponent<Button>().disable.GetComponent<UISprite>().SetDimensions(140, 42);
                this.btnFight.GetComponent<Collider>().enabled = false;
                label.text = LanguageManager.GetWord("TrumpListView_3300");
            }
            else if (this.groupName == "2" && !this.groupToggles[1].FindChild("tag").activeSelf)
            {
                NGUITools.SetActive(this.btnFight.GetComponent<Button>().disable, false);
                NGUITools.SetActive(label, false);
                NGUITools.SetActive(this.btnFight.GetComponent<Button>().label, true);
                this.btnFight.GetComponent<Collider>().enabled = true;
                this.btnFight.GetComponent<Button>().label.text = LanguageManager.GetWord("TrumpListView_3400");
            }
            else if (this.groupName == "2" && this.groupToggles[1].FindChild("tag").activeSelf)
            {
                NGUITools.SetActive(this.btnFight.GetComponent<Button>().disable, true);
                NGUITools.SetActive(label, true);
                NGUITools.SetActive(this.btnFight.GetComponent<Button>().label, false);
                this.btnFight.GetComponent<Button>().disable.GetComponent<UISprite>().SetDimensions(140, 42);
                this.btnFight.GetComponent<Collider>().enabled = false;
                label.text = LanguageManager.GetWord("TrumpListView_3500");
            }
        }

        private void showPetGroupInfo()
        {
            // The button is set from the old groupName here and again after a tab is found on. If
            // no tab is on, groupName keeps its previous value.
            this.ChangeBtnFight();
            UIToggle[] toggles = this.groupToggles;
            for (int i = 0; i < toggles.Length; i++)
            {
                UIToggle uIToggle = toggles[i];
                if (uIToggle.value)
                {
                    this.groupName = uIToggle.transform.name;
                    this.ChangeBtnFight();
                    break;
                }
            }
            PTrumpSet pTrumpSet = null;
            if (this.groupName != null)
            {
                TRUMP_GROUP_TYPE tRUMP_GROUP_TYPE = (TRUMP_GROUP_TYPE)int.Parse(this.groupName);
                pTrumpSet = Singleton<LingBaoGroupMode>.Instance.GetGroupData(tRUMP_GROUP_TYPE);
                this.curOperateGroup = tRUMP_GROUP_TYPE;
            }
            // Rebuilding the grid in group mode orders the set's members first through
            // SortGroupTrump.
            this.SetTrumpsInfo(TrumpListViewNav.group, false);
            this.UpdateChuZhanTag();
            TrumpVo trumpVo = (pTrumpSet == null || pTrumpSet.mainId == 0u) ? null : Singleton<TrumpMode>.Instance.GetTrumpById(pTrumpSet.mainId);
            GameObject petSlot = NGUITools.FindChild<GameObject>(this.left2Panel, "leader/pet");
            this.SetTrumpInfo(petSlot, trumpVo, 0u);
            TrumpVo leadVo = trumpVo;
            this.UpdateTrumpGridLock((pTrumpSet == null) ? 0u : pTrumpSet.mainId);
            // Assist slots follow the position keys in the set, with slots 1 to 6 filled from keys
            // 1 to 6.
            List<PKeyValue> list = (pTrumpSet == null) ? null : pTrumpSet.assistList;
            for (uint pos = 1u; pos <= 6L; pos += 1u)
            {
                PKeyValue pKeyValue = Singleton<TrumpMode>.Instance.FindFromListByPos(list, pos);
                petSlot = NGUITools.FindChild<GameObject>(this.left2Panel, "assist/items/item" + pos);
                trumpVo = ((pKeyValue != null) ? Singleton<TrumpMode>.Instance.GetTrumpById(pKeyValue.val) : null);
                this.SetTrumpInfo2(petSlot, trumpVo, pos);
            }
            UILabel uILabel = NGUITools.FindInChild<UILabel>(this.left2Panel, "assist/fightPoint");
            bool hasMain = pTrumpSet != null && pTrumpSet.mainId != 0u;
            NGUITools.SetActive(uILabel, hasMain);
            GameObject leaderSkills = NGUITools.FindChild<GameObject>(this.left2Panel, "leader/skills");
            leaderSkills.SetActive(hasMain);
            if (hasMain)
            {
                this.setBaseSkill(leaderSkills, leadVo);
                Dictionary<PropertyConst, int> trumpSetPropertyDic = TrumpLogic.GetTrumpSetPropertyDic(pTrumpSet);
                uILabel.text = string.Format(LanguageManager.GetWord("TrumpListView_3600"), GoodsConst.CalcFightPoint(trumpSetPropertyDic, leadVo.AttType, leadVo.pTrump.level, false, false));
            }
        }

        public void setBaseSkill(GameObject parent, TrumpVo trumpVo)
        {
            PTrump pTrump = trumpVo.pTrump;
            for (int i = 0; i < trumpVo.normalSkillList.Count; i++)
            {
                TrumpNormalSkillVo trumpNormalSkillVo = trumpVo.normalSkillList[i];
                // index is declared inside the loop, so each click handler keeps its own skill
                // number.
                int index = i + 1;
                GameObject gameObject = NGUITools.FindChild<GameObject>(parent, "skill" + index);
                TrumpLogic.setSkillItem(trumpNormalSkillVo.skillInfo, gameObject, !trumpNormalSkillVo.isOpen, false);
                gameObject.GetComponent<UIWidgetContainer>().onClick = ((GameObject obj) => {

                    if (TrumpSkillTips.Instance.skillGo != tipGo) {
                        TrumpSkillTips.Instance.init(tipGo);
                    }

                        // The tips show the skill at index-1 in the trump's own skill list.
                        TrumpSkillTips.Instance.ShowNormalSkill3Tips(pTrump.skills[index - 1], index, 0, 0);
                    
                   
                });
            }
        }

        private TrumpContainer getCurentNoCZdata()
        {
            this.IsGroupDataChange = true;
            LingBaoGroupVO lingBaoGroupVO = this.curGroupVO;
            TrumpContainer result = null;
            for (int i = 0; i < lingBaoGroupVO.group.Count; i++)
            {
                for (int j = 0; j < lingBaoGroupVO.group[i].Count; j++)
                {
                    GameObject gameObject = NGUITools.FindChild<GameObject>(this.left2Panel, string.Concat(new object[]
					{
						i + 1,
						"/head",
						j + 1
					}));
                    // result follows the loop and is returned at the first open slot whose
                    // lingbaoID is 0. If no slot qualifies, null is returned.
                    result = gameObject.GetComponent<TrumpContainer>();
                    if (lingBaoGroupVO.group[i][j].config.isOpen && lingBaoGroupVO.group[i][j].lingbaoID == 0u)
                    {
                        return result;
                    }
                }
            }
            return null;
        }

        private void OnSubViewChange(bool state)
        {
            // The toggle switched off also fires this event, and that call is ignored.
            if (!state)
            {
                return;
            }
            if (UIToggle.current == this.togYulan)
            {
                this.subViewType = TrumpSubViewType.Yulan;
                this.left1Panel.SetActive(true);
                // Skills are drawn only when an entry is picked. A trumpidSX of 0 leaves the old
                // skill icons in place.
                if (this.trumpidSX != 0u)
                {
                    this.SkillsOpenView(this.trumpidSX);
                }

            }
            else if (UIToggle.current == this.togShuxing)
            {
                this.subViewType = TrumpSubViewType.Shuxing;
                // Shuxing hides the detail panel and shows the attribute panel for trumpidSX, even
                // when it is 0.
                this.left1Panel.SetActive(false);
                this.attrpanel.Show();
                this.attrpanel.OpenView(this.trumpidSX);
            }
        }

        public void SkillsOpenView(uint trumpId)
        {
            SysTrumpVo dataById = BaseDataMgr.instance.GetSysTrump(trumpId);
            // An entry that is not owned gets a level-1 vo, so level, evolution and skills can
            // still be drawn.
            TrumpVo trumpVoByTrumpID = Singleton<TrumpOperationView>.Instance.getTrumpVo(trumpId);
            if (trumpVoByTrumpID == null)
            {
                trumpVoByTrumpID = TrumpLogic.CreateTrumpVo(trumpId, 1, 0, 0);
            }
            PTrump pTrump = trumpVoByTrumpID.pTrump;
            // Bracketed hex codes are NGUI colour tags, each closed by "[-]".
            this.txtFighttype.text = "[8b7560]" + ((dataById.type == 1) ? LanguageManager.GetWord("TrumpListView_3800") : LanguageManager.GetWord("TrumpListView_3900")) + "[-]";
            if (this.txtLv != null)
            {
                this.txtLv.text = "[8b7560]" + LanguageManager.GetWord("TrumpInfoView_100") + "[-][5e4641]" + Singleton<TrumpMode>.Instance.GetTrumplevel(pTrump) + "[-]";
            }
            if (this.txtEvlove != null)
            {
                this.txtEvlove.text = "[8b7560]" + LanguageManager.GetWord("TrumpInfoView_2700") + "[-][5e4641]" + pTrump.evolution.ToString() + "[-]";
            }
            
            int[] skillIds = StringUtils.GetStringToInt(dataById.normal_skill);
            // A vo that is not owned gets its skill ids from the config's normal_skill list, so
            // the click handler below can index pTrump.skills.
            if (!Singleton<TrumpMode>.Instance.AllTrumps.Contains(trumpVoByTrumpID))
            {
                List<uint> list = new List<uint>();
                int[] ids = skillIds;
                for (int i = 0; i < ids.Length; i++)
                {
                    int skillId = ids[i];
                    uint item = (uint)skillId;
                    list.Add(item);
                }
                pTrump.skills = list;
            }
            // The loop follows the config's skill count, so normalSkillList must have at least
            // that many entries.
            for (int j = 0; j < skillIds.Length; j++)
            {
                TrumpNormalSkillVo trumpNormalSkillVo = trumpVoByTrumpID.normalSkillList[j];
                int index = j + 1;
                GameObject gameObject = NGUITools.FindChild<GameObject>(this.skills, "skill" + index);
                TrumpLogic.setSkillItem(trumpNormalSkillVo.skillInfo, gameObject, !trumpNormalSkillVo.isOpen, false);
                gameObject.GetComponent<UIWidgetContainer>().onClick = ((GameObject obj) => {

                    if (TrumpSkillTips.Instance.skillGo != tipGo) {
                        TrumpSkillTips.Instance.init(tipGo);
                    }

                    TrumpSkillTips.Instance.ShowNormalSkill3Tips(pTrump.skills[index - 1], index, 0, 0);


                });
            }
        }

        private enum OpenType : byte
        {
            SelectPet,
            Other
        }

        private enum PetShowType
        {
            All,
            Physic,
            Magic,
            Shenshou
        }

    }
}
