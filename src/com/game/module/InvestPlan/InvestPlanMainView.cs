/*
 * Hosts a tabbed panel that builds one tab per activity, gift pack and daily goal, and shows the
 * matching sub-view when a tab is selected. Init binds the four sub-view singletons to hidden
 * child objects and finds a hidden template tab. HandleAfterOpenView then clones that template for
 * each entry, naming each clone with its id, picks a default tab and shifts sprite depths. Tab
 * selection goes through onToggleChange, which closes the previously opened sub-view before
 * opening the next one. Red dots are refreshed on tab changes and on data events from
 * InvestPlanMode and DailyGoalMode, and closing records every tab id in isfirstOpenMainPlanItem.
 */
using com.game.module.InvestPlan;
using com.game.module.test;
using System;
using System.Collections.Generic;
using UnityEngine;
using PCustomDataType;
using com.game.data;
using com.game.vo;
using com.game.manager;
using com.game.module.DailyGoal;

namespace com.game.module.InvestPlan
{
	public class InvestPlanMainView : BaseView<InvestPlanMainView>
	{		
		/// <summary>
		/// Set through OpenView(OpenType). Any value other than Investplan lets the activity and
		/// gift builders preselect a tab, and ZSWJX also selects the daily goal tab whose name
		/// equals DAILY_GOAL_ZSWJX_ID.
		/// </summary>
		public enum OpenType
		{
			Investplan,
			Activities,
			Haoli,
			MouthCard,
			ZSWJX,		//周生维节下
		}
			
		public static string DAILY_GOAL_ZSWJX_ID = "18";
		/// <summary>
		/// Compared with each activity id as a string. In TW_CHECK mode the matching activity gets
		/// no tab.
		/// </summary>
		public static string DAILY_GOAL_MRXF_ID = "200";    // 每日消费
		Button btn_close;
		public UIToggle btn_invest;
		UIGrid grid;
		List<GameObject> labPayTopListToggle;
		List<GameObject> labAcivitieToggle;
		List<GameObject> labHaoliToggle;
		List<GameObject> labMouthCardToggle;
		/// <summary>
		/// Every tab created during this open, in creation order. The index sets the depth offset
		/// in UpdateShenzi, and closing records each tab name as an id.
		/// </summary>
		List<UIToggle> TogList = new List<UIToggle>();
        private OpenType openType = OpenType.Investplan;

		UILabel labTitle;
		bool IsPlanShow= false;
        /// <summary>
        /// Becomes true once a builder has preselected a tab, so only the first eligible tab is
        /// preselected. It is reset in HandleAfterOpenView on each open.
        /// </summary>
        bool setToggle = false;
        /// <summary>
        /// The sub-view opened by the currently selected tab, closed before the next tab's sub-view
        /// opens.
        /// </summary>
        IView oldOpenView = null;

        public override string url
        {
			get {
				return "UI/InvestPlan/InvestPlanView.assetbundle";
			}
		}
		
		public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }
		
		public override bool IsShowMoney {
			get {
				return true;
			}
		}
		
		public override int panelID {
			get {
				return 44;
			}
		}

		public override bool isDestroy
		{
			get
			{
				return true;
			}
		}
			
		public override void Destroy ()
		{
			// Clears the activity, gift and daily goal sub-views before the base teardown.
			// PayTopList is not cleared here.
			Singleton<ActivitiesView>.Instance.Clear();
			Singleton<HaoliView>.Instance.Clear();
			Singleton<MouthCardView>.Instance.Clear();
			base.Destroy ();
		}

		protected override void Init ()
		{
			labPayTopListToggle=new List<GameObject>();
			labAcivitieToggle=new List<GameObject>();
			labHaoliToggle=new List<GameObject>();
			labMouthCardToggle=new List<GameObject>();
			TogList=new List<UIToggle>();
			
			btn_close = NGUITools.FindInChild<Button>(gameObject, "btn_close");
			grid = NGUITools.FindInChild<UIGrid>(gameObject, "function/grid");
			btn_invest = NGUITools.FindInChild<UIToggle>(grid.gameObject, "0btn_tz"); //轮询中第0位置有个控件，是个模板
			// Hides the template's red dot and the template itself, so clones start hidden and
			// each builder must activate its clones.
			NGUITools.SetActive(NGUITools.FindInChild<UISprite>(btn_invest.gameObject, "hhhd"), false);
			btn_invest.SetActive(false);
			
			// Each sub-view singleton gets its root object and is hidden, so it only appears when
			// onToggleChange opens it.
			Singleton<PayTopList>.Instance.gameObject = FindChild ("payTopList");
			Singleton<PayTopList>.Instance.gameObject.SetActive (false);
			
			Singleton<ActivitiesView>.Instance.gameObject = FindChild ("activities");
			Singleton<ActivitiesView>.Instance.gameObject.SetActive (false);
			
			Singleton<HaoliView>.Instance.gameObject = FindChild ("haoli");
			Singleton<HaoliView>.Instance.gameObject.SetActive (false);
						
			Singleton<MouthCardView>.Instance.gameObject = FindChild ("mouthCard");
			Singleton<MouthCardView>.Instance.gameObject.SetActive (false);
			
			labTitle = NGUITools.FindInChild<UILabel>(gameObject, "bg/biaoti/title_bg/title");
			labTitle.text = LanguageManager.GetWord("InvestPlanMainView_100");
		}

		void InitPayTopListToggle ()
		{			
			// Only reads the pay rank list and creates no tabs.
			List<PPayRankActivity> pPayRankActivity = Singleton<InvestPlanMode>.Instance.ListPayRank;
		}
		
		/// <summary>
		/// Removes from list each object that appears in listOverdues; objects not present are
		/// ignored.
		/// </summary>
		void listRemoveElement(List<GameObject> list,List<GameObject> listOverdues){
			foreach(GameObject go in listOverdues){
				if(list.Contains(go)){
					list.Remove(go);	
				}
			}
		}
		
		void InitActivitiesToggle ()
		{
			if (Singleton<InvestPlanMode>.Instance.ActivitiesData != null) {
				foreach (PPayActivityInfo pPayActivityInfo in Singleton<InvestPlanMode>.Instance.ActivitiesData) {
					
					if (GameConfig.FuncMode == FUNCTION_MODE.TW_CHECK && pPayActivityInfo.id.ToString() == DAILY_GOAL_MRXF_ID)
                    {
                        //台湾版活动里面去掉每日消费活动
						continue;
					}

					// The clone's name holds the activity id. SetActivitiesTips, onToggleChange
					// and HandleBeforeCloseView parse it as a ushort, so ids must fit 0–65535.
					GameObject toggle = NGUITools.AddChild (grid.gameObject, btn_invest.gameObject);
					toggle.name = pPayActivityInfo.id.ToString ();
					UILabel labHighLigth = NGUITools.FindInChild<UILabel> (toggle, "hightlight/name");
					UILabel labBg = NGUITools.FindInChild<UILabel> (toggle, "background/name");
					labHighLigth.text = labBg.text = pPayActivityInfo.tag;
					
					toggle.SetActive (true);
					UIToggle toggleControl = toggle.GetComponent<UIToggle> ();
					toggleControl.onStateChange = new UIToggle.OnStateChange (onToggleChange);
					// Preselects only the first tab across all builders, and only when opened with
					// a type other than Investplan.
					if(!setToggle&&openType!=OpenType.Investplan)
					{
						setToggle = true;
						toggleControl.value = true;
					}
					labAcivitieToggle.Add (toggle);
					TogList.Add (toggleControl);
				}
			}
			
			SetActivitiesTips ();
		}
		
		void InitHaoliToggle ()
		{
			if (Singleton<InvestPlanMode>.Instance.HaoliInfo != null) {
				foreach (PCustomDataType.PSuperGift pSuperGift in Singleton<InvestPlanMode>.Instance.HaoliInfo) {
					
					GameObject toggle = NGUITools.AddChild (grid.gameObject, btn_invest.gameObject);
					toggle.name = pSuperGift.id.ToString ();
					UILabel labHighLigth = NGUITools.FindInChild<UILabel> (toggle, "hightlight/name");
					UILabel labBg = NGUITools.FindInChild<UILabel> (toggle, "background/name");
					labHighLigth.text = labBg.text = pSuperGift.tag;
					
					toggle.SetActive (true);
					UIToggle toggleControl = toggle.GetComponent<UIToggle> ();
					toggleControl.onStateChange = new UIToggle.OnStateChange (onToggleChange);
					if(!setToggle&&openType!=OpenType.Investplan)
					{
						setToggle = true;
						toggleControl.value = true;
					}
					labHaoliToggle.Add (toggle);
					TogList.Add (toggleControl);
				}
			}
			
			SetHaoliTips ();
		}
		
		void InitMouthCardToggle ()
		{
			List<uint> dataList = Singleton<InvestPlanMode>.Instance.DailyGoalIdList;
			foreach (uint dailyGoalId in dataList) {
				// Ids without a config row get no tab.
				SysDailyGoalVo SysDailyGoalVo = BaseDataMgr.instance.GetDataById<SysDailyGoalVo> (dailyGoalId);
				if (SysDailyGoalVo != null) {
                    // 18 is the same id as DAILY_GOAL_ZSWJX_ID. In TW_CHECK mode that tab is
                    // skipped, so the ZSWJX search finds nothing.
                    if (GameConfig.FuncMode == FUNCTION_MODE.TW_CHECK && SysDailyGoalVo.id == 18)
                    {
                        continue;
                    }

					GameObject toggle = NGUITools.AddChild (grid.gameObject, btn_invest.gameObject);
					toggle.name = SysDailyGoalVo.id.ToString();
					UILabel labHighLigth = NGUITools.FindInChild<UILabel> (toggle, "hightlight/name");
					UILabel labBg = NGUITools.FindInChild<UILabel> (toggle, "background/name");
					labHighLigth.text = labBg.text = SysDailyGoalVo.name;
				
					toggle.SetActive (true);
					UIToggle toggleControl = toggle.GetComponent<UIToggle> ();
					toggleControl.onStateChange = new UIToggle.OnStateChange (onToggleChange);
					// Unlike the other builders, this preselects regardless of openType whenever
					// no earlier tab was preselected.
					if(!setToggle)
					{
						setToggle = true;
						toggleControl.value = true;
					}
					labMouthCardToggle.Add (toggle);
					TogList.Add (toggleControl);
				}
			}
			
			SetMouthCardTips ();
		}
		
		void SetActivitiesTips(){
			foreach (GameObject go in labAcivitieToggle) { //红点：
				// The tab's name is parsed back into the activity id. The dot shows when
				// CheckActivityTips returns true for it.
				NGUITools.FindChild(go,"hhhd").SetActive(Singleton<InvestPlanMode>.Instance.CheckActivityTips(ushort.Parse(go.name)));
			}
		}
		
		public void SetHaoliTips(){
			foreach (GameObject go in labHaoliToggle) {
				NGUITools.FindChild(go,"hhhd").SetActive(Singleton<InvestPlanMode>.Instance.CheckHaoliTips(ushort.Parse(go.name)));
			}
		}
		
		
		public void SetMouthCardTips(){
			foreach (GameObject go in labMouthCardToggle) {
				// The name is parsed as a byte, so a daily goal id above 255 would throw here. The
				// dot shows only when the goal exists and its state is 1.
				PDailyGoal pDailyGoal = Singleton<DailyGoalMode>.Instance.GetPDailyGoal(byte.Parse(go.name));
				NGUITools.FindChild(go,"hhhd").SetActive(pDailyGoal!=null&&pDailyGoal.state==1);
			}
		}
				
		protected override void HandleAfterOpenView ()
		{
			btn_close.onClick = onCloseClick;	
			
			Singleton<InvestPlanControl>.Instance.RequestInvestPlanInfo();
			// Reset so the builders below can preselect again on this open.
			setToggle = false;
			Singleton<InvestPlanMode>.Instance.isFirstOpen = false;

			InitPayTopListToggle ();
			InitActivitiesToggle ();
			InitHaoliToggle ();
			InitMouthCardToggle ();

			// This default selection runs after the per-builder preselection, so the first
			// activity tab, else the first gift pack tab, else the first daily goal tab, is always
			// selected whenever one exists.
			if (labAcivitieToggle.Count > 0)
			{
				labAcivitieToggle [0].GetComponent<UIToggle> ().value = true;
			}
			else if (labHaoliToggle.Count > 0)
			{
				labHaoliToggle [0].GetComponent<UIToggle> ().value = true;
			}
			else if (labMouthCardToggle.Count > 0)
			{
				labMouthCardToggle [0].GetComponent<UIToggle> ().value = true;
			}

			// ZSWJX overrides the default with the tab named "18". The return also skips
			// UpdateHHHD and UpdateShenzi, so they run only when that tab isn't found or the type
			// differs.
			if (openType == OpenType.ZSWJX)
			{
				for (int i = 0; i < labMouthCardToggle.Count; i++)
				{
					UnityEngine.Debug.LogWarning("labMouthCardToggle:" + labMouthCardToggle [i]);
					if (labMouthCardToggle [i].name == DAILY_GOAL_ZSWJX_ID)
					{
						labMouthCardToggle [i].GetComponent<UIToggle> ().value = true;
						return;
					}
				}			
			}

			UpdateHHHD();
			UpdateShenzi();
		}

		private void UpdateShenzi()
		{
			for(int m=0; m<TogList.Count; m++)
			{
				// Passing true includes inactive children, such as hidden red dots.
				Transform[] trans =TogList[m].GetComponentsInChildren<Transform>(true);
				for(int i=0; i<trans.Length;i++)
				{
					if(trans[i].GetComponent<UISprite>()!=null)
					{
						UISprite upisp=trans[i].GetComponent<UISprite>();
						// Each tab's sprites drop by three per position. For example, the first
						// tab drops by 3, the second by 6 and the third by 9, so later tabs draw
						// beneath earlier ones.
						upisp.depth-=3*(m+1);
					}
				}
			}
		}

		private void UpdateHHHD()
		{
			SetActivitiesTips();
			SetHaoliTips();
		}
		
		public override void RegisterUpdateHandler ()
		{
			// Both modes feed the same handler, which tells them apart by sender.
			Singleton<InvestPlanMode>.Instance.dataUpdated += DataUpdated;
			Singleton<DailyGoalMode>.Instance.dataUpdated += DataUpdated;
		}
			
		public override void CancelUpdateHandler ()
		{
			Singleton<InvestPlanMode>.Instance.dataUpdated -= DataUpdated;
			Singleton<DailyGoalMode>.Instance.dataUpdated -= DataUpdated;
		}
		
		public override void DataUpdated (object sender, int code)
		{
			// Activity and gift reward codes refresh only their own tab group's dots. Other codes
			// from InvestPlanMode are ignored.
			if(sender == Singleton<InvestPlanMode>.Instance)
			{
				if (code == Singleton<InvestPlanMode>.Instance.UPDATE_ACTIVITIES_REWARD) {
					SetActivitiesTips();
				} else if (code == Singleton<InvestPlanMode>.Instance.UPDATE_HAOLI_REWARD) {
					SetHaoliTips();
				}
			}else if(sender == Singleton<DailyGoalMode>.Instance)
			{
				// Only codes 1 and 2 from DailyGoalMode refresh the daily goal dots.
				if (code == 1 || code == 2) 
				{
					SetMouthCardTips();
				}
			}
		}
		
		protected override void HandleBeforeCloseView ()
		{
			// Closes all four sub-views, whichever one is open.
			Singleton<PayTopList>.Instance.CloseView ();
			Singleton<ActivitiesView>.Instance.CloseView ();
			Singleton<HaoliView>.Instance.CloseView ();
			Singleton<MouthCardView>.Instance.CloseView ();

			// Records every tab id once; the Contains check prevents duplicates. All names are
			// parsed as ushort, daily goal tabs included.
			foreach (UIToggle go in TogList)
			{
				if(!Singleton<InvestPlanMode>.Instance.isfirstOpenMainPlanItem.Contains(ushort.Parse(go.name)))
				{
					Singleton<InvestPlanMode>.Instance.isfirstOpenMainPlanItem.Add(ushort.Parse(go.name));
				}
			}
		}
        
		void onCloseClick (GameObject go)
		{
			CloseView ();
		}
		
		void onToggleChange (bool state)
		{
			// Only the toggle turning on is handled. The previous tab's off event does nothing,
			// because the previous sub-view is closed through oldOpenView instead.
			if (state)
            {
                if (oldOpenView != null)
                {
                    oldOpenView.CloseView();
                    oldOpenView = null;
                }
				// The tab group is found by list membership of UIToggle.current. The id is then
				// parsed from its name as the type each sub-view's OpenView takes.
				if (labPayTopListToggle.Contains (UIToggle.current.gameObject)) {
					Singleton<PayTopList>.Instance.OpenView (int.Parse (UIToggle.current.gameObject.name));
                    oldOpenView = Singleton<PayTopList>.Instance;
				}else if (labAcivitieToggle.Contains (UIToggle.current.gameObject)) {
					Singleton<ActivitiesView>.Instance.OpenView (ushort.Parse (UIToggle.current.gameObject.name));
                    oldOpenView = Singleton<ActivitiesView>.Instance;
				}else if (labHaoliToggle.Contains (UIToggle.current.gameObject)) {
					Singleton<HaoliView>.Instance.OpenView (ushort.Parse (UIToggle.current.gameObject.name));
                    oldOpenView = Singleton<HaoliView>.Instance;
				}else if (labMouthCardToggle.Contains (UIToggle.current.gameObject)) {
					Singleton<MouthCardView>.Instance.OpenView (uint.Parse (UIToggle.current.gameObject.name));
                    oldOpenView = Singleton<MouthCardView>.Instance;
				}

				// Marks this tab's id as opened if it isn't recorded yet.
				if(!Singleton<InvestPlanMode>.Instance.isfirstOpenMainPlanItem.Contains(ushort.Parse(UIToggle.current.gameObject.name)))
				{
					Singleton<InvestPlanMode>.Instance.isfirstOpenMainPlanItem.Add(ushort.Parse(UIToggle.current.gameObject.name));
				}

				// Refreshes only activity and gift dots; daily goal dots change through
				// DataUpdated.
				UpdateHHHD();
			}
		}
       
        public void OpenView(OpenType openType)
        {
			// Stored before base.OpenView so the tab builders and default selection see it.
			this.openType = openType;
			base.OpenView();
        }
        
        public void OpenViewNew()
        {
            // Opens with whatever openType an earlier OpenView(OpenType) call left, or Investplan
            // if there was none.
            IsPlanShow = true;
            base.OpenView();
        }
    }
}
