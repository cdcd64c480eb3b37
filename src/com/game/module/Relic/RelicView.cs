/*
 * Drives the relic panel: a grid of twenty relic slots on the left, a 3D preview of the chosen
 * relic's model, and a right-hand area that shows exactly one of four sub-panels (train, break,
 * not owned, or full). On opening, UpdateList shows the first relic through OnItemClick, which
 * loads the model and grade lists from RelicMode and then calls InitPanel; InitPanel picks the
 * sub-panel through SetObjState. RoleMode, GoodsMode and RelicMode events come back through
 * DataUpdated and UpdatePanel to refresh counts and sub-panels. Shared fields (NowRelicID,
 * NowShow, pos, ModelList, GradeList, NowModelID) tie the handlers together, so OnItemClick must
 * run before any button handler. Auto train and auto break are loops: each server update re-enters
 * InitTrain or InitBreak, which starts a 0.3 second coroutine that clicks again while RelicMode's
 * auto flag stays set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Com.Game.Module.Role;
using com.game.data;
using com.game.manager;
using com.game.vo;
using com.game.module.test;
using Assets.Scripts.com.game.consts;
using Com.Game.Module.Waiting;
using com.game.Public.Confirm;
using com.game.module;
using com.game.utils;
using com.game.Public.Message;
using Assets.Scripts.com.game.module.Role.Goods;
using Assets.Scripts.com.game.module.Equip;
using Assets.Scripts.com.game.module.Role;
using com.game.module.FightAwake;
using com.game.module.Mall;
using com.game.consts;
using PCustomDataType;

namespace com.game.module.Relic
{
	public class RelicView : BaseView<RelicView>
	{
		#region Inspector settings

		/// <summary>
		/// Parent for the loaded preview model; LoadRoleWeaponCallBack reparents the RoleDisplay
		/// root under it.
		/// </summary>
		GameObject  modelContianer;
		/// <summary>
		/// Awakening block for relics the player does not own; ShowRelicInfo turns it on only when
		/// the relic's condition[0] is 0.
		/// </summary>
		GameObject  none;
		/// <summary>
		/// Holds btn_change; InitPanel hides it first and SetBtnChangeState shows it again.
		/// </summary>
		GameObject  have;
		Button      btn_change;
		GameObject 	MessagePool;

		GameObject  right;
		UIToggle 	ckb_train;
		UIToggle 	ckb_break;
		/// <summary>
		/// Auto-buy toggles; Init mirrors their values into RelicMode's isAutoBuyTrainGoods and
		/// isAutoBuyBreakGoods through onChange delegates.
		/// </summary>
		UIToggle    Auto_Train;
		UIToggle    Auto_Break;
		Button      btn_Awake;
		Button      btn_AutoTrain;
		Button      btn_Train;
		Button      btn_Break;
		Button      btn_AutoBreak;
		Button      btn_StopTrain;
		Button      btn_StopBreak;
        
        UILabel     lbl_Train;
        UILabel     lbl_NextTrain;

        /// <summary>
        /// Cost item icon and its "in bag/needed" label for training; B_Item and B_num do the same
        /// for breaking.
        /// </summary>
        ItemContainer T_item;
		ItemContainer B_Item;
		UILabel      T_num;
		UILabel      B_num;
		/// <summary>
		/// Shows the combine material needed to awaken an unowned relic.
		/// </summary>
		ItemContainer  itemNeed;
		UILabel     desc;
        UISlider    sli_Train;
        UISlider    sli_Break;

        UILabel     attackPower;
		/// <summary>
		/// Four mutually exclusive sub-panels; SetObjState turns exactly one of them on for each
		/// case it handles.
		/// </summary>
		GameObject  TrainObj;
		GameObject  BreakObj;
		GameObject  NullObj;
		GameObject  FullObj;
        UILabel     T_sli_value;
        UILabel     B_sli_value;

		List<SysFightAwakeVo>  smList;
		/// <summary>
		/// Ten star sprites taken from train/stars/1 to train/stars/10, so index 0 is the first
		/// star.
		/// </summary>
		List<UISprite>   stars = new List<UISprite> ();
		
		/// <summary>
		/// Template message view; ChangeMessage clones it into MessagePool for each train or break
		/// notice.
		/// </summary>
		FightAwakeMessageView item;

		UILabel     Modelname;
		/// <summary>
		/// Twenty slot components built from left/grid/0 to left/grid/19 in Init.
		/// </summary>
		List<RelicItem> RelicList = new List<RelicItem>();
		UIGrid		ListGrid;
		Button      NextModel;
		Button      LastModel;

        /// <summary>
        /// Widgets of the not-owned sub-panel ("right/hav"); the F_ widgets belong to the full
        /// sub-panel.
        /// </summary>
        UISlider    S_sli;
        UILabel     S_sli_value;
        ItemContainer S_item;

        UISlider    F_sli;
        UILabel     F_sli_value;

        /// <summary>
        /// Highlight sprite; SelectClick moves it under the clicked slot.
        /// </summary>
        UISprite    Select;

		#endregion

        /// <summary>
        /// Cached highest break level; 0 means MaxLvl has not found it yet.
        /// </summary>
        private uint _MaxLvl = 0;
		/// <summary>
		/// Replaced wholesale each time OnItemClick or DataUpdated fetches the lists for a relic.
		/// </summary>
		Dictionary<uint, List<uint>> dic = new Dictionary<uint, List<uint>>();
		//key1 模型id列表 key2 等级列表

		List<uint> ModelList = new List<uint>();
		/// <summary>
		/// Parallel to ModelList; SetModelName reads GradeList[pos] and uses it as an index into
		/// lvlname.
		/// </summary>
		List<uint> GradeList = new List<uint>();
		/// <summary>
		/// Table id of the relic currently shown; every button handler looks the owned relic up by
		/// this id.
		/// </summary>
		uint NowRelicID;

		/// <summary>
		/// NowRelicPos is the index in ModelList of the relic's own modelId, MaxModelInList is the
		/// list length, and NowShowPos records the position last synced to it.
		/// </summary>
		int NowRelicPos;
		int MaxModelInList;
		int NowShowPos;
		public SysRelicVo NowShow;    //当前点击显示的圣遗物vo
		/// <summary>
		/// Rebuilt by OnItemClick from the first relic.lvl entries of ModelList; CheckShowbtn uses
		/// it to decide whether the previewed model may be worn.
		/// </summary>
		List<uint> HaveModelIdList = new List<uint>(); //拥有的模型id

		/// <summary>
		/// Thirteen localized grade names, so a level used as an index must lie in 0 to 12.
		/// </summary>
		string[] lvlname = new string[]{LanguageManager.GetWord ("RelicView_200"),LanguageManager.GetWord ("RelicView_300"),LanguageManager.GetWord ("RelicView_400"),LanguageManager.GetWord ("RelicView_500"),LanguageManager.GetWord ("RelicView_600"),LanguageManager.GetWord ("RelicView_700"),LanguageManager.GetWord ("RelicView_800"),LanguageManager.GetWord ("RelicView_900"),LanguageManager.GetWord ("RelicView_1000"),LanguageManager.GetWord ("RelicView_1100"),LanguageManager.GetWord ("RelicView_1200"),LanguageManager.GetWord ("RelicView_1300"),LanguageManager.GetWord ("RelicView_1400")};

		/// <summary>
		/// Current preview model; ClearModel disposes it before each new one is made.
		/// </summary>
		RoleDisplay RoleModel;
		/// <summary>
		/// Id passed to the last CreatModel call; InitTrain and InitBreak compare it with
		/// relic.modelId to decide whether to rebuild the preview.
		/// </summary>
		uint NowModelID;

		/// <summary>
		/// True when the bag holds at least the cost amount; SetTrainItem, SetBreakItem and
		/// SetItemCount set these, and the click handlers read them.
		/// </summary>
		bool IsCanTrain;
		bool IsCanBreak;

		/// <summary>
		/// Index into ModelList of the previewed model. OnItemClick sets it to relic.lvl - 1,
		/// ShowLastModel and ShowNextModel step it, and pos + 1 is the wear level sent by
		/// OnChangeClick.
		/// </summary>
		int pos; //当前显示的行列下标

		public override bool isDestroy
		{
			get
			{
				return false;
			}
		}

		public override int panelID
		{
			get
			{
				return 314;
			}
		}
        

		public override ViewLayer layerType
		{
			get
			{
				return ViewLayer.NoneLayer;
			}
		}

		/// <summary>
		/// Scans every SysRelicBreak row once and keeps the largest id, so ids 1 to 9 give 9. If
		/// the table is empty, the cache stays 0 and the scan repeats on each call.
		/// </summary>
		private uint MaxLvl ()
		{
			if (_MaxLvl == 0) {
				List<SysRelicBreak> temp = BaseDataMgr.instance.GetDataListByType<SysRelicBreak> ();
				foreach (var vo in temp) {
					if (_MaxLvl < vo.id) {
						_MaxLvl = vo.id;
					}
				}
			}
			return _MaxLvl;
		}

		/// <summary>
		/// Resolves every widget by its path under the view and wires the click handlers; it must
		/// run before any other method touches these fields.
		/// </summary>
		protected override void Init()
		{
			right = FindChild ("right");
			ckb_train = this.FindInChild<UIToggle>("function/chb_train");
			ckb_break = this.FindInChild<UIToggle>("function/chb_break");
            Select = this.FindInChild<UISprite>("left/select");

			LastModel = this.FindInChild<Button> ("btn_Last");
			LastModel.onClick = ShowLastModel;
			NextModel = this.FindInChild<Button> ("btn_Next");
			NextModel.onClick = ShowNextModel;

			ListGrid = this.FindInChild<UIGrid> ("left/grid");
			// AddMissingComponent reuses an existing RelicItem on the slot, so the twenty slots
			// are set up the same way each time.
			for (int i = 0; i < 20; i++) {
                RelicItem relicItem = FindChild("left/grid/" + i).AddMissingComponent<RelicItem>();
                relicItem.Init();
                RelicList.Add(relicItem);
			}

			attackPower = this.FindInChild<UILabel> ("right/AttaPower");
			NGUITools.SetActive (attackPower, true);
            lbl_Train = this.FindInChild<UILabel>("right/atts");
            lbl_NextTrain = this.FindInChild<UILabel>("right/nextatts");
            NullObj = FindChild("right/hav");
            NullObj.SetActive(false);
            S_sli = this.FindInChild<UISlider>("right/hav/slider");
            S_sli_value = this.FindInChild<UILabel>("right/hav/slider/value");
            S_item = FindChild("right/hav/Item").AddMissingComponent<ItemContainer>().initContainer();
            FullObj = FindChild("right/Full");
            FullObj.SetActive(false);
            F_sli = this.FindInChild<UISlider>("right/Full/slider");
            F_sli_value = this.FindInChild<UILabel>("right/Full/slider/value");

            TrainObj = FindChild("right/train");
            btn_AutoTrain = this.FindInChild<Button>("right/train/btn_AutoTrain");
            btn_AutoTrain.onClick=OnBtnAutoTrainClick;
			btn_Train = this.FindInChild<Button>("right/train/btn_Train");
			btn_Train.onClick = OnBtnTrainClick;
			btn_StopTrain =this.FindInChild<Button>("right/train/btn_StopTrain");
			btn_StopTrain.onClick=OnStopTrainClick;
			btn_StopTrain.SetActive(false);

			Auto_Train = this.FindInChild<UIToggle>("right/train/auto");
			// The toggle starts from RelicMode's flag, and the delegate below writes every change
			// back, so the two stay in step.
			Auto_Train.value =Singleton<RelicMode>.Instance.isAutoBuyTrainGoods;
			EventDelegate.Add(Auto_Train.onChange, delegate(){
				Singleton<RelicMode>.Instance.isAutoBuyTrainGoods = Auto_Train.value;
			});

			T_item = FindChild("right/train/Item").AddMissingComponent<ItemContainer>().initContainer();
			T_num = NGUITools.FindInChild <UILabel>(T_item.gameObject, "num");
            sli_Train = this.FindInChild<UISlider>("right/train/slider");
            T_sli_value = this.FindInChild<UILabel>("right/train/slider/value");

            for (int i = 1; i < 11; i++)
			{
				UISprite sprite = NGUITools.FindInChild<UISprite>(right,"train/stars/"+i);
				stars.Add(sprite);
			}

            BreakObj = FindChild("right/break");
            btn_Break = this.FindInChild<Button>("right/break/btn_Break");
            btn_Break.onClick = OnBtnBreakClick;
            btn_AutoBreak = this.FindInChild<Button>("right/break/btn_AutoBreak");
            btn_AutoBreak.onClick=OnBtnAutoBreakClick;
            btn_StopBreak = this.FindInChild<Button>("right/break/btn_StopBreak");
            btn_StopBreak.onClick=OnStopBreakClick;

			btn_StopBreak.SetActive(false);
			Auto_Break = this.FindInChild<UIToggle>("right/break/auto");
			Auto_Break.value =Singleton<RelicMode>.Instance.isAutoBuyBreakGoods;
			EventDelegate.Add(Auto_Break.onChange, delegate(){
				Singleton<RelicMode>.Instance.isAutoBuyBreakGoods = Auto_Break.value;
			});
            B_Item = FindChild("right/break/Item").AddMissingComponent<ItemContainer>().initContainer();
            B_num = NGUITools.FindInChild<UILabel>(B_Item.gameObject, "num");
            sli_Break = this.FindInChild<UISlider>("right/break/slider");
			B_sli_value = this.FindInChild<UILabel> ("right/break/slider/value");

			modelContianer = this.FindChild("modelContianer");

			none = this.FindChild ("none");
			have = this.FindChild ("have");

			Modelname = this.FindInChild<UILabel> ("Modelname");
			itemNeed = FindChild ("none/Item1").AddMissingComponent<ItemContainer>().initContainer ();
			desc = this.FindInChild<UILabel> ("none/desc");
			btn_Awake = this.FindInChild<Button> ("none/btn_awake");
			btn_Awake.onClick = OnAwake;
			btn_change = this.FindInChild<Button> ("have/btn_change");
			btn_change.onClick = OnChangeClick;

			MessagePool = FindChild("right/MessagePool");
            item = FindChild("right/MessagePool/0").AddMissingComponent<FightAwakeMessageView>();
        }

        /// <summary>
        /// Resetting both toggles to false also clears RelicMode's auto-buy flags through the
        /// onChange delegates added in Init. It then closes any waiting overlay and shows the first
        /// owned relic.
        /// </summary>
        protected override void HandleAfterOpenView()
		{
			Auto_Break.value = false;
			Auto_Train.value = false;
			if (Singleton<WaitingView>.Instance.IsOpened)
			{
				Singleton<WaitingView>.Instance.CloseView ();
			}
            UpdateList();
        }
        
		/// <summary>
		/// Clearing isAutoTrain and isAutoBreck here means a pending WaitToTrain or WaitToBreak
		/// finds its flag false and sends no further request after the panel closes.
		/// </summary>
		protected override void HandleBeforeCloseView()
        {
			Singleton<RelicMode>.Instance.isAutoBreck = false;
			Singleton<RelicMode>.Instance.isAutoTrain = false;
			Singleton<RelicMode>.Instance.isAutoBuyBreakGoods = false;
			Singleton<RelicMode>.Instance.isAutoBuyTrainGoods = false;
			Singleton<RelicMode>.Instance.SetRelicRedTips ();
        }

		/// <summary>
		/// Must be paired with CancelUpdateHandler; the same four handlers are removed there.
		/// </summary>
		public override void RegisterUpdateHandler()
		{
			Singleton<RoleMode>.Instance.dataUpdated += this.DataUpdated;
			Singleton<GoodsMode>.Instance.dataUpdated += this.DataUpdated;
			Singleton<RelicMode>.Instance.dataUpdated+= this.DataUpdated;
			Singleton<RelicMode>.Instance.dataUpdatedWithParam += this.UpdatePanel;
		}

		public override void CancelUpdateHandler()
		{
			Singleton<RoleMode>.Instance.dataUpdated -= this.DataUpdated;
			Singleton<GoodsMode>.Instance.dataUpdated -= this.DataUpdated;
			Singleton<RelicMode>.Instance.dataUpdated-= this.DataUpdated;
			Singleton<RelicMode>.Instance.dataUpdatedWithParam -= this.UpdatePanel;
		}

		/// <summary>
		/// 圣遗物更新面板
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="code">Code.</param>
		/// <param name="param">Parameter.</param>
		public void UpdatePanel(object sender,int code,object param)
		{
			// Only RelicMode events are handled. The param type depends on the code: a relic id
			// (uint) for train, break and new-relic updates, and a PRelic for the two "open"
			// updates.
			if(sender == Singleton<RelicMode>.Instance)
			{
				if (code == RelicMode.UPDATE_RELIC_TRAIN)
				{
					//训练信息更新时
					uint i = (uint)param;
					InitTrain (i);
				}
				else if (code == RelicMode.UPDATE_RELIC_BREAK)
				{
					//突破信息更新时
					uint i = (uint)param;
					InitBreak (i);
				} 
				else if (code == RelicMode.UPDATE_RELIC_OPEN_TRAIN)
				{
					//开始训练
					PRelic temp = param as PRelic;
					// If param is not a PRelic, temp is null and InitPanel falls back to the
					// not-owned sub-panel.
					InitPanel(temp);
				}
				else if (code == RelicMode.UPDATE_RELIC_OPEN_BREAL)
				{		
					//开始突破
					PRelic temp = param as PRelic;
					InitPanel(temp);
				} 
				else if (code == RelicMode.UPDATE_NEW_RELIC)
				{
					// A newly gained relic is shown first, then UpdateList jumps the view back to
					// the first relic in MyRelicList.
					PRelic temp = Singleton<RelicMode>.Instance.GetPrelicByID ((uint)param);
					if (temp != null)
					InitPanel (temp);
					UpdateList ();
				}
			}
		}

		/// <summary>
		/// 重写数据操作方法
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="code">Code.</param>
		public override void DataUpdated(object sender,int code)
		{
			// Bag or fortune changes only refresh the cost counts and the IsCanTrain/IsCanBreak
			// flags; relic info changes rebuild the whole display for NowShow.
			if(sender==Singleton<GoodsMode>.Instance && code == Singleton <GoodsMode>.Instance.UPDATE_GOODS)
			{
                SetItemCount();
            }else if(sender == Singleton<RoleMode>.Instance && code == Singleton<RoleMode>.Instance.UPDATE_FORTUNE)
			{
                SetItemCount();
            }
            else if (sender == Singleton<RelicMode>.Instance)
			{
				if (code == RelicMode.UPDATE_RELIC_INFO)
				{
					//珍遗物信息更新
					PRelic temp = Singleton<RelicMode>.Instance.GetPrelicByID (NowRelicID);
                    // temp is read without a null check, so this branch expects NowRelicID to be
                    // owned.
                    dic = Singleton<RelicMode>.Instance.GetModelIdByTypeAndJob(temp.relicId, NowShow.type, MeVo.instance.job);
                    ModelList = dic[1];

					for (int i = 0; i < ModelList.Count; i++) {
						if (i < temp.lvl){
							HaveModelIdList.Add(ModelList[i]);
						}
					}
					// Re-runs the full selection for NowShow, which also resets pos to relic.lvl -
					// 1 and rebuilds the preview model.
					OnItemClick (NowShow);
				} else if (code ==RelicMode.UPDATE_RELIC_FOLLOW_STATE)
				{
					SetBtnChangeState ();
				}
			}
		}

		/// <summary>
		/// Expects MyRelicList to hold at least one entry, since it always selects index 0.
		/// </summary>
		public void  UpdateList()
		{
            List<SysRelicVo> list = Singleton<RelicMode>.Instance.MyRelicList;
            
            OnItemClick (list[0]);

		}

		private void SelectClick(GameObject go)
		{
			// Reparenting and zeroing the local position centres the highlight on the clicked
			// slot.
			Select.transform.parent = go.transform;
			Select.transform.localPosition = new Vector3 (0, 0, 0);
		}

		/// <summary>
		/// 点击onitem切换显示
		/// </summary>
		/// <param name="vo">Vo.</param>
		private void OnItemClick(SysRelicVo vo)
		{
			// For an owned relic it previews the model for its current level and sets pos to lvl -
			// 1. For example, lvl 3 with ModelList [a,b,c,d,e] gives pos 2 and HaveModelIdList
			// [a,b,c]. For an unowned relic it previews the level 1 model. If that id is 0, it
			// shows a message and returns before InitPanel runs.
			NowShow = vo ;
            //点击判断是否已经获得该圣遗物
            PRelic relic = Singleton<RelicMode>.Instance.GetPrelicByID (vo.id);
            HaveModelIdList.Clear ();
			if (relic != null)
			{
                CreatModel(Singleton<RelicMode>.Instance.GetModelIDByRelidIdAndlvl(MeVo.instance.job,(int)vo.type,relic.lvl));

                pos = relic.lvl - 1;
				dic =Singleton<RelicMode>.Instance.GetModelIdByTypeAndJob(relic.relicId,vo.type,MeVo.instance.job);
				ModelList = dic[1];
				GradeList = dic[2];

				for (int i = 0; i < ModelList.Count; i++) {
					if (i < relic.lvl){
						HaveModelIdList.Add(ModelList[i]);
					}
				}
				NowRelicPos = Singleton<RelicMode>.Instance.GetPosInList(ModelList,relic.modelId);
				MaxModelInList =ModelList.Count;
				NowRelicID = vo.id;
				NowShowPos = NowRelicPos;
				CheckShowbtn (NowShowPos);
			} 
			else
			{
				//判断是否有模型
				uint tempId = Singleton<RelicMode>.Instance.GetModelIDByRelidIdAndlvl(MeVo.instance.job,(int)vo.type,1);
				if (tempId != 0)
				{
					CreatModel (tempId);
					NowRelicID = vo.id;
					dic =Singleton<RelicMode>.Instance.GetModelIdByTypeAndJob(vo.id,vo.type,MeVo.instance.job);
					ModelList = dic[1];
					GradeList = dic[2];
					NowRelicPos = Singleton<RelicMode>.Instance.GetPosInList(ModelList,tempId);
					MaxModelInList =ModelList.Count;
					NowShowPos = NowRelicPos;
					CheckShowbtn (NowShowPos);
				}
				else
				{
					MessageManager.Show (LanguageManager.GetWord ("RelicView_100"));
					return;
				}
			}

			//更新右侧的信息
			InitPanel (relic);

		}

		/// <summary>
		/// 检查是否可以显示按钮
		/// </summary>
		/// <param name="pos">Position.</param>
		private void CheckShowbtn(int pos)
		{
			// btn_change and NextModel appear only when the previewed model is one of the owned
			// ones. NextModel is also hidden at the last level, for example pos 8 when MaxLvl is
			// 9. LastModel is hidden at pos 0, and with a single model it is always hidden.
			if(HaveModelIdList.Contains(NowModelID))
			{
				btn_change.SetActive (true);
				NextModel.SetActive(true);
			}
			else
			{
				btn_change.SetActive(false);
				NextModel.SetActive(false);
			}
			if(pos >= MaxLvl()-1)
			{
				NextModel.SetActive(false);
			}

			if (MaxModelInList == 1) {
				LastModel.SetActive (false);
			} else if (MaxModelInList == 2) {
				if (pos == 0) {
					LastModel.SetActive (false);
				} else if (pos == MaxModelInList-1) {
					LastModel.SetActive (true);
				}
			} else {
				// Every branch below apart from pos 0 shows LastModel; relic may be null here when
				// the relic is not owned.
				PRelic relic = Singleton<RelicMode>.Instance.GetPrelicByID (NowShow.id);
				if (pos == 0) {
					LastModel.SetActive (false);
				} else if (relic == null || pos >= relic.lvl) {
					LastModel.SetActive (true);
				} else if (pos < relic.lvl) {
					LastModel.SetActive (true);
				}	
			}
		}

		/// <summary>
		/// 初始化面板
		/// </summary>
		/// <param name="vo">Vo.</param>
		public void InitPanel(PRelic vo)
		{
			// Picks the sub-panel from star and lvl. With MaxLvl 9: star 4, lvl 3 trains; star 10,
			// lvl 3 breaks; star 10, lvl 9 is full. Star 4 at lvl 9 also lands on full, because
			// lvl is not below MaxLvl. Entering train or break clears that auto flag and resets
			// its buttons.
			have.SetActive (false);

			if (vo != null)
			{
				var canTrain = (vo.star != 10 && vo.lvl < MaxLvl ()); 

				if(canTrain)
				{
					Singleton<RelicMode>.Instance.isAutoTrain = false;
					btn_AutoTrain.SetActive(true);
					btn_StopTrain.SetActive(false);
					btn_Train.isEnabled = true;
                    SetObjState(1,vo);
				} 
				else if (vo.lvl != MaxLvl ()) 
				{
					Singleton<RelicMode>.Instance.isAutoBreck = false;
					btn_AutoBreak.SetActive(true);
					btn_StopBreak.SetActive(false);
					btn_Break.isEnabled = true;
                    SetObjState(2,vo);
				}
                else
				{
                    SetObjState(4,vo);
                }

				SetBtnChangeState (vo);
			} 
			else
			{
                // An unowned relic takes its displayed cost item from star row 1.
                SysRelicStar info = BaseDataMgr.instance.GetDataById<SysRelicStar>(1);
                SetObjState(3,null,info);
			}
		}

        /// <summary>
        /// 设置右侧显示面板
        /// </summary>
        /// <param name="type">Type.</param>
        /// <param name="vo">Vo.</param>
        /// <param name="info">Info.</param>
        private void SetObjState (byte type ,PRelic vo = null ,SysRelicStar info = null)
		{
			// Type 1 is train, 2 is break, 3 is not owned and 4 is full. Types 1, 2 and 4 need vo,
			// and type 3 needs info. none is hidden first because ShowRelicInfo may turn it back
			// on in case 3.
			none.SetActive (false);

			switch (type) {
			case 1:
				TrainObj.SetActive (true);
				NullObj.SetActive (false);
				BreakObj.SetActive (false);
				FullObj.SetActive (false);
				InitTrain (vo.relicId);
				ShowRelicInfo (vo);
				break;
			case 2:
				TrainObj.SetActive (false);
				NullObj.SetActive (false);
				BreakObj.SetActive (true);
				FullObj.SetActive (false);
				InitBreak (vo.relicId);
				ShowRelicInfo (vo);
				break;
			case 3:
				TrainObj.SetActive (false);
				NullObj.SetActive (true);
				BreakObj.SetActive (false);
				FullObj.SetActive (false);
				InitNone (info);
                ShowRelicInfo(null, NowRelicID);
				InitAttr (null, NowRelicID);
				break;
			case 4:
				TrainObj.SetActive (false);
				NullObj.SetActive (false);
				BreakObj.SetActive (false);
				FullObj.SetActive (true);
				InitFull ();
				InitAttr (vo);
				ShowRelicInfo (vo);
				break;
			}
		}

		/// <summary>
		/// 显示模型名称
		/// </summary>
		/// <param name="pos">Position.</param>
		private void SetModelName(int pos)
		{
			// GradeList[pos] picks the grade word; for example, GradeList [1,2,3] with pos 1 uses
			// lvlname[2].
			SysRelicVo temp = BaseDataMgr.instance.GetDataById<SysRelicVo>(NowRelicID);
			uint lvl = GradeList[pos];
			Modelname.text = lvlname [lvl] + LanguageManager.GetWord ("RelicView_1500") + temp.name;
		}

		/// <summary>
		/// 显示模型的名字
		/// </summary>
		/// <param name="vo">Vo.</param>
		/// <param name="RelicId">Relic identifier.</param>
		private void ShowRelicInfo(PRelic vo = null,uint RelicId = 0)
		{
			// An owned relic is titled by lvlname[vo.lvl]. An unowned one whose condition[0] is 0
			// shows its combine material, where combine[0] is the item id and combine[1] the
			// amount, so 3 in the bag against 10 needed reads "3/10".
			SysRelicVo temp ;
			if (vo != null)
			{
				//模型显示
				temp =BaseDataMgr.instance.GetDataById<SysRelicVo>(vo.relicId); 
				Modelname.text = lvlname[vo.lvl] + LanguageManager.GetWord ("RelicView_1600")  + temp.name;
            } 
			else
			{
                temp = BaseDataMgr.instance.GetDataById<SysRelicVo>(RelicId);
                if (temp.condition[0] == 0)
                {
                    none.SetActive(true);
                    //材料显示
                    itemNeed.setGoods(temp.combine[0], 0, true);
                    itemNeed.updateGoodsSprite(true);
                    UILabel countLabel = itemNeed.FindInChild<UILabel>("num");
                    countLabel.text = Singleton<GoodsMode>.Instance.getGoodsCountInBag(temp.combine[0], -1) + "/" + temp.combine[1];
                }
                else
                {
                    none.SetActive(false);
                }
                Modelname.text = LanguageManager.GetWord ("RelicView_1700") + temp.name;
			} 
		}

		/// <summary>
		/// 清除模型
		/// </summary>
		private void ClearModel()
		{
			// Disposing before nulling releases the old preview before CreatModel builds the next
			// one.
			if(RoleModel != null)
			{
				RoleModel.Dispose();
				RoleModel =null;
			}
		}

		/// <summary>
		/// 创建模型
		/// </summary>
		/// <param name="id">Identifier.</param>
		private void CreatModel(uint id)
		{
			// NowModelID is set before the table lookup, so an id with no SysRelicModel row still
			// becomes current and leaves an empty RoleDisplay.
			ClearModel();
			NowModelID  = id;
			RoleModel = new RoleDisplay();
            SysRelicModel ModelSet = BaseDataMgr.instance.GetDataById<SysRelicModel>(id);
            if (ModelSet == null)
            {
                return;
            }
            RoleModel.CreateRole(MeVo.instance.job, ModelSet.ui_model, 0, 0, 0, 0, 0, delegate(GameObject go)
                {
                    LoadRoleWeaponCallBack(go, ModelSet);
                }, 1, false, true);
		}

		/// <summary>
		/// 根据载入的模型作出判断
		/// </summary>
		/// <param name="go">Go.</param>
		/// <param name="vo">Vo.</param>
		public void LoadRoleWeaponCallBack (GameObject go, SysRelicModel vo)
		{
			// The loaded object is destroyed and skipped only when the view is closed, the object
			// exists and the container no longer exists (Unity's destroyed-object check).
			if (IsOpened == false && go != null && !modelContianer) {
				UnityEngine.Object.Destroy (go);
				return;
			}
			modelContianer.SetActive (true);
			if (RoleModel != null && RoleModel.GoBase != null) {
				RoleModel.GoBase.transform.parent = modelContianer.transform;
				NGUITools.SetActive (RoleModel.GoBase, true);
				// Position, angle and a uniform scale come from the SysRelicModel row, so each
				// model's framing is set in table data.
				RoleModel.GoBase.transform.localPosition = new Vector3 (vo.show_position[0], vo.show_position[1], vo.show_position[2]);
				RoleModel.GoBase.transform.localEulerAngles = new Vector3 (vo.show_angle[0], vo.show_angle[1], vo.show_angle[2]);
				RoleModel.GoBase.transform.localScale = new Vector3 (vo.model_radio, vo.model_radio, vo.model_radio);
				// Disables the clothing's collider and keeps only its "Bip001" child active; both
				// weapon objects are hidden, so the preview shows the relic model alone.
				RoleModel.GoCloth.GetComponent <BoxCollider> ().enabled = false;
				for (int i = 0; i < RoleModel.GoCloth.transform.childCount; i ++) {
					Transform child = RoleModel.GoCloth.transform.GetChild (i);
					if (child.gameObject.name == "Bip001") {
						child.gameObject.SetActive (true);
					} else {
						child.gameObject.SetActive (false);
					}
				}
				if (RoleModel.GoWeapon != null) {
					RoleModel.GoWeapon.gameObject.SetActive (false);
				}
				if (RoleModel.GoWeapon02 != null) {
					RoleModel.GoWeapon02.gameObject.SetActive (false);
				}
			}
		}

		/// <summary>
		/// 初始化训练界面
		/// </summary>
		/// <param name="id">Identifier.</param>
		private void InitTrain(uint id)
		{
			// Returns quietly for an unowned relic. The progress bar is exp over the star row's
			// exp, so 30 of 120 gives 0.25 and "30/120". If auto training is on, this also
			// schedules the next click.
			PRelic relic = Singleton<RelicMode>.Instance.GetPrelicByID (id);
			SysRelicVo relicVo = BaseDataMgr.instance.GetDataById<SysRelicVo> (id);
			if (relic == null)return;

			if (relic.modelId != NowModelID)
			{
				CreatModel (Singleton<RelicMode>.Instance.GetModelIDByRelidIdAndlvl( MeVo.instance.job,(int)relicVo.type,relic.lvl));
				CheckShowbtn (NowRelicPos);
				SetModelName (NowRelicPos);
				NowShowPos = NowRelicPos;
			}
			SysRelicStar trainInfo = Singleton<RelicMode>.Instance.GetMaxCountInTrain (relic.star,relic.lvl);
			sli_Train.value = (float)relic.exp / trainInfo.exp;
			T_sli_value.text = relic.exp + "/" + trainInfo.exp;
			SetStars (relic.star);
			//战力显示
			InitAttr (relic);

			SetTrainItem (trainInfo);
			if (Singleton<RelicMode>.Instance.isAutoTrain)
			{
				CoroutineManager.StartCoroutine (WaitToTrain (), true);
			}
		}

		/// <summary>
		/// The delay spaces the automatic requests. Rechecking the flag means a stop, a close or a
		/// shortage during the wait cancels the click.
		/// </summary>
		IEnumerator WaitToTrain()
		{
			yield return new WaitForSeconds (0.3f);
			if (Singleton<RelicMode>.Instance.isAutoTrain)
				OnBtnTrainClick (null);
		}

        /// <summary>
        /// 设置训练时的消耗item
        /// </summary>
        /// <param name="info">Info.</param>
        private void SetTrainItem(SysRelicStar info)
		{
			// cost[0] is the item id and cost[1] the amount. With auto-buy off, a shortage clears
			// isAutoTrain and restores the buttons, which ends the auto loop. With auto-buy on,
			// IsCanTrain keeps its previous value.
			if (! Singleton<RelicMode>.Instance.isAutoBuyTrainGoods)
			{
				if (Singleton<GoodsMode>.Instance.getGoodsCountInBag(info.cost[0],-1)  >= info.cost[1]) {
					IsCanTrain = true;
				} else {
					IsCanTrain = false;
					Singleton<RelicMode>.Instance.isAutoTrain = false;
					btn_AutoTrain.SetActive (true);
					btn_StopTrain.SetActive (false);
					btn_Train.isEnabled = true;
				}
			}
			T_item.setGoods(info.cost[0],0 ,true);
			T_item.updateGoodsSprite (true);
			T_num.text = Singleton<GoodsMode>.Instance.getGoodsCountInBag (info.cost[0],-1) + "/" + info.cost[1];
		} 

        /// <summary>
        /// 设置星星
        /// </summary>
        /// <param name="num">Number.</param>
        private void SetStars(int num)
		{
			// All ten stars are first reset to the base sprite, then the first num are given the
			// other sprite, so num must not exceed ten.
			if (num == 0)
			{
				for (int i = 0; i < stars.Count; i++) {
					stars [i].spriteName = "star03";
				}
				return ;
			}

			for (int i = 0; i < stars.Count; i++) {
				stars [i].spriteName = "star03";
			}

			for (int i = 0; i < num; i++) {
				stars [i].spriteName = "star07";
			}
		}
        
        /// <summary>
        /// 初始化突破界面
        /// </summary>
        /// <param name="id">Identifier.</param>
        private void InitBreak(uint id)
		{
			// Same flow as InitTrain, but progress is bless over lvup[2][0] of the break row for
			// this level and type, so bless 50 against 200 gives 0.25 and "50/200".
			PRelic relic = Singleton<RelicMode>.Instance.GetPrelicByID (id);
			SysRelicVo relicVo = BaseDataMgr.instance.GetDataById<SysRelicVo> (id);
			if (relic == null)return;

			if (relic.modelId != NowModelID)
			{
				CreatModel (Singleton<RelicMode>.Instance.GetModelIDByRelidIdAndlvl(MeVo.instance.job,(int)relicVo.type,relic.lvl));
				CheckShowbtn (NowRelicPos);
				SetModelName (NowRelicPos);
				NowShowPos = NowRelicPos;
			}
			SysRelicVo temp1 =BaseDataMgr.instance.GetDataById<SysRelicVo>(id);
			SysRelicBreak info = Singleton<RelicMode>.Instance.GetManCountInBreak (relic.lvl,(int)temp1.type);
			sli_Break.value = (float)relic.bless/info.lvup[2][0];
			B_sli_value.text = relic.bless + "/" +  info.lvup[2][0];
			SetBreakItem (info);
			//战力
			InitAttr (relic);

			if (Singleton<RelicMode>.Instance.isAutoBreck)
			{
				CoroutineManager.StartCoroutine (WaitToBreak (), true);
			}
		}

		/// <summary>
		/// Same guard as WaitToTrain, driven by isAutoBreck.
		/// </summary>
		IEnumerator WaitToBreak()
		{
			yield return new WaitForSeconds (0.3f);
			if (Singleton<RelicMode>.Instance.isAutoBreck)
				OnBtnBreakClick (null);
		}

        /// <summary>
        /// 设置item
        /// </summary>
        /// <param name="info">Info.</param>
        private void SetBreakItem(SysRelicBreak info)
		{
			// Mirrors SetTrainItem: with auto-buy off, a shortage ends auto breaking and restores
			// the buttons.
			if (! Singleton<RelicMode>.Instance.isAutoBuyBreakGoods)
			{
				if (Singleton<GoodsMode>.Instance.getGoodsCountInBag(info.cost[0] ,-1) >= info.cost[1]) {
					IsCanBreak = true;
				} else {
					IsCanBreak = false;
					Singleton<RelicMode>.Instance.isAutoBreck = false;
					btn_AutoBreak.SetActive (true);
					btn_StopBreak.SetActive (false);
					btn_Break.isEnabled = true;
				}
			}
			B_Item.setGoods(info.cost[0],0 ,true);
			B_Item.updateGoodsSprite (true);
			B_num.text = Singleton<GoodsMode>.Instance.getGoodsCountInBag (info.cost[0],-1) + "/" + info.cost[1];
		}

		/// <summary>
		/// 初始化显示
		/// </summary>
		private void InitNone (SysRelicStar info)
		{
			// The not-owned sub-panel shows the star row's cost item with a full slider.
			S_item.setGoods (info.cost[0],0,true);
			S_item.updateGoodsSprite (true);
			S_sli.value = 1;
		}

		/// <summary>
		/// 刷新显示的数量
		/// </summary>
		private void SetItemCount()
		{
			// Star 10 means the relic is at the break stage, so only the break counts are
			// refreshed; otherwise only the train counts are. Auto flags and buttons are left
			// untouched.
			PRelic relic = Singleton<RelicMode>.Instance.GetPrelicByID (NowRelicID);
			if (relic == null)return;
			SysRelicVo relicVo = BaseDataMgr.instance.GetDataById<SysRelicVo> (relic.relicId);
			//训练
			if (relic.star != 10)
			{
				SysRelicStar info = Singleton<RelicMode>.Instance.GetMaxCountInTrain (relic.star,relic.lvl);
				SysItemVo vo = BaseDataMgr.instance.GetDataById<SysItemVo> (info.cost [0]);
				T_num.text = Singleton<GoodsMode>.Instance.getGoodsCountInBag (info.cost [0],-1) + "/" + info.cost [1];
				if (Singleton<GoodsMode>.Instance.getGoodsCountInBag (info.cost[0],-1) >= info.cost[1]) {
					IsCanTrain = true;
				} else {
					IsCanTrain = false;
				}
			}
			else
			{
				//突破
				SysRelicBreak info = Singleton<RelicMode>.Instance.GetManCountInBreak (relic.lvl,(int)relicVo.type);
				SysItemVo vo = BaseDataMgr.instance.GetDataById<SysItemVo> (info.cost [0]);
				B_num.text = Singleton<GoodsMode>.Instance.getGoodsCountInBag (info.cost [0],-1) + "/" + info.cost [1];
				if (Singleton<GoodsMode>.Instance.getGoodsCountInBag (info.cost[0],-1) >= info.cost[1]) {
					IsCanBreak = true;
				} else {
					IsCanBreak = false;
				}
			}
		}
		
		/// <summary>
		/// 初始化满级时的显示
		/// </summary>
		private void InitFull ()
		{
			F_sli.value = 1;
		}

		/// <summary>
		/// 设置按钮的状态
		/// </summary>
		/// <param name="vo">Vo.</param>
		private void SetBtnChangeState(PRelic vo = null)
		{
			// If wearLvl differs from the previewed level (pos + 1), the button gets the first
			// label; otherwise the second. This matches OnChangeClick: with wearLvl 2 and pos 1
			// they match, so a click sends ShowRelic(0,0).
			have.SetActive (true);

			if (vo == null) {
				vo = Singleton<RelicMode>.Instance.GetPrelicByID (NowRelicID);
			}
			if (vo.wearLvl != (pos + 1))
			{
				btn_change.label.text = LanguageManager.GetWord ("RelicView_1800") ;
			} 
			else 
			{
				btn_change.label.text = LanguageManager.GetWord ("RelicView_1900");
			}
		}
		
		/// <summary>
		/// 初始化属性面板
		/// </summary>
		/// <param name="vo">Vo.</param>
		/// <param name="id">Identifier.</param>
		private void InitAttr(PRelic vo, uint id=0)
		{
			// star_att rows are arrays of attribute triples. The power label and the attribute
			// lines come from the row for the current star. The "next" lines subtract element [2]
			// by index, so now 100 and next 130 print "+30". This assumes both rows list the same
			// attributes in the same order.
			if (vo != null)
			{
				SysRelicVo relicVo = BaseDataMgr.instance.GetDataById<SysRelicVo> (vo.relicId);
				if (relicVo == null)return;
				//初始属性总和
				SysRelicBreak nowInfo = Singleton<RelicMode>.Instance.GetManCountInBreak (vo.lvl,(int)relicVo.type);
				if (nowInfo == null)return;
				uint[][] nowAttrs = nowInfo.star_att[vo.star];
				string atts = string.Empty;
				Dictionary<PropertyConst,int> nowAttDic = FightAwakeMode.GetFightSetPropertyDic(nowAttrs);
				attackPower.text = GoodsConst.FightAwakePoint (nowAttDic, false).ToString ();
				foreach (uint[] attr in nowAttrs)
				{
					atts = atts + VoUtils.GetAttrStr2 (attr) + "\n";
				}
                lbl_Train.text = atts;
                string tips = string.Empty;
                //该圣遗物满星时,只有突破了才有下一个等级的训练界面
                if (vo.star < 10)
				{
                    NGUITools.SetActive(lbl_NextTrain, true);
					// Below ten stars, the preview compares with the next star in the same level
					// row.
					uint[][] targetAttrs = nowInfo.star_att[vo.star + 1];
					for (int i = 0; i < targetAttrs.Length; i++) {
						uint tempMaxHp = targetAttrs[i][2] - nowAttrs[i][2];
						tips +="+" + tempMaxHp + "\n";
					}
                    lbl_NextTrain.text = tips;
                }
				//当圣遗物满星且未满级 只有预览功能
				else if (vo.star == 10)
				{
					//基础信息
					SysRelicBreak t = Singleton<RelicMode>.Instance.GetManCountInBreak (vo.lvl+1,(int)relicVo.type);
                    NGUITools.SetActive(lbl_NextTrain, true);
					uint[][] targetAttrs = t.star_att[0];
					for (int i = 0; i < targetAttrs.Length; i++) {
						uint tempMaxHp = targetAttrs[i][2] - nowAttrs[i][2];
						tips +="+" + tempMaxHp + "\n";
					}
                    lbl_NextTrain.text = tips;
                }
			}
			else
			{
				// An unowned relic shows level 1, star 0 attributes and hides the next-step
				// column.
				SysRelicVo relicVo = BaseDataMgr.instance.GetDataById<SysRelicVo>(id);
				if(relicVo == null){return;}
				//初始属性总和
				SysRelicBreak vo1 = Singleton<RelicMode>.Instance.GetManCountInBreak (1,(int)relicVo.type);
				if (vo1 == null)return;
				NGUITools.SetActive (lbl_NextTrain, false);
				uint[][] nowAttrs = vo1.star_att[0];
				string atts = string.Empty;
				Dictionary<PropertyConst, int> nowAttDic = FightAwakeMode.GetFightSetPropertyDic (nowAttrs);
				attackPower.text = GoodsConst.FightAwakePoint (nowAttDic, false).ToString ();
				foreach (uint[] attr in nowAttrs)
				{
					atts = atts + VoUtils.GetAttrStr2 (attr) + "\n";
				}
				lbl_Train.text = atts;
			}
        }

        /// <summary>
        /// 左切模型
        /// </summary>
        /// <param name="go">Go.</param>
        private void ShowLastModel(GameObject go)
		{
			// Stops at the first model. Otherwise it steps back one model, rebuilds the preview,
			// the title, the wear button label and the nav buttons.
			if (pos == 0)
			{
				return ;
			}
			pos = pos - 1;
			CreatModel (ModelList [pos]);
			SetModelName(pos);
			SetBtnChangeState ();
			CheckShowbtn (pos);
		}

        /// <summary>
        /// 右切模型
        /// </summary>
        /// <param name="go">Go.</param>
        private void ShowNextModel(GameObject go)
		{
			// Stops at the last index of ModelList, then advances one model and refreshes the same
			// widgets as ShowLastModel.
			if(pos >= MaxModelInList - 1)
			{
				return ;
			}
			pos = pos + 1;
			CreatModel (ModelList [pos]);
			CheckShowbtn (pos);
			SetModelName(pos);
			SetBtnChangeState ();
		}

        /// <summary>
        /// 点击唤醒按钮
        /// </summary>
        /// <param name="go">Go.</param>
        private void OnAwake(GameObject go)
		{
            // Only relics with condition[0] of 0 can be awakened here, and only when the bag holds
            // combine[1] of item combine[0]; otherwise a message is shown.
            SysRelicVo relicInfo = BaseDataMgr.instance.GetDataById<SysRelicVo>(NowRelicID);
            if (relicInfo.condition[0] == 0)
            {
                //花费物品
                if (Singleton<GoodsMode>.Instance.getGoodsCountInBag(relicInfo.combine[0], -1) >= relicInfo.combine[1])
                {
                    Singleton<RelicControl>.Instance.GetRelic(NowRelicID);
                }
                else
                {
                    MessageManager.Show(LanguageManager.GetWord("RelicView_2000"));
                }
            }
		}

		/// <summary>
		/// 点击换模按钮
		/// </summary>
		/// <param name="go">Go.</param>
		private void OnChangeClick(GameObject go)
		{
			// Sends the previewed level (pos + 1) to wear it, or (0,0) when that level is already
			// worn.
			PRelic vo = Singleton<RelicMode>.Instance.GetPrelicByID (NowRelicID);
			if (vo != null)
			{
				if (vo.wearLvl != (pos + 1))
				{
					Singleton<RelicControl>.Instance.ShowRelic (vo.relicId,(byte)(pos + 1));
				} 
				else
				{
					Singleton<RelicControl>.Instance.ShowRelic (0,0);
				}
			}
		}

		
		/// <summary>
		/// 点击训练
		/// </summary>
		/// <param name="go">Go.</param>
		private void OnBtnTrainClick(GameObject go)
		{
			// Also called with null by WaitToTrain. When IsCanTrain is false and auto-buy is off,
			// it opens the item guide if the bag is short. With auto-buy on, the mall's auto-buy
			// view runs first, and only its first callback sends the train request.
			PRelic relic = Singleton<RelicMode>.Instance.GetPrelicByID (NowRelicID);
			if(relic == null)return;

			SysRelicStar info = Singleton<RelicMode>.Instance.GetMaxCountInTrain (relic.star,relic.lvl);
			SysItemVo vo = BaseDataMgr.instance.GetDataById<SysItemVo> (info.cost [0]);
            if (IsCanTrain)
            {
                Singleton<RelicControl>.Instance.Train(NowRelicID, Singleton<RelicMode>.Instance.isAutoBuyTrainGoods);
            }
            else
            {
                if(Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint) vo.id,-1) < info.cost[1] &&
                        !Singleton<RelicMode>.Instance.isAutoBuyTrainGoods)
                {
                    Singleton<GoodsGuideToGetView>.Instance.OpenTheView((uint) vo.id,true);
                    return;
				}
				if (Singleton<RelicMode>.Instance.isAutoBuyTrainGoods)
				{
						Singleton<MallMode>.Instance.ShowAutoBuyViewAndClose((uint) vo.id, "relicView"+vo.id, true, 
						delegate {
							Singleton<RelicControl>.Instance.Train (NowRelicID,Singleton<RelicMode>.Instance.isAutoBuyTrainGoods);
						},
						delegate {
						},
						delegate {

						});
					}
				}
			}
		
		/// <summary>
		/// 自动训练
		/// </summary>
		/// <param name="go">Go.</param>
		private void OnBtnAutoTrainClick(GameObject go)
		{
			// The flag is set before the checks so the reply's InitTrain schedules the next click.
			// Every early failure path clears it again. The second callback restores the buttons,
			// and the third routes through OnStopTrainClick.
			Singleton<RelicMode>.Instance.isAutoTrain = true;
			PRelic relic = Singleton<RelicMode>.Instance.GetPrelicByID (NowRelicID);
			if(relic == null)
			{
				return;
			}
			SysRelicStar info = Singleton<RelicMode>.Instance.GetMaxCountInTrain (relic.star,relic.lvl);
			SysItemVo vo = BaseDataMgr.instance.GetDataById<SysItemVo> (info.cost [0]);
			if (IsCanTrain)
			{
				btn_AutoTrain.SetActive (false);
				btn_StopTrain.SetActive (true);
				btn_Train.isEnabled = false;
                Singleton<RelicControl>.Instance.Train(NowRelicID, Singleton<RelicMode>.Instance.isAutoBuyTrainGoods);
            }
            else
            {
                if (Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint) vo.id,-1) < info.cost[1] &&
                        !Singleton<RelicMode>.Instance.isAutoBuyTrainGoods)
                {
                    Singleton<GoodsGuideToGetView>.Instance.OpenTheView((uint)vo.id, true);
                    Singleton<RelicMode>.Instance.isAutoTrain = false;
                    return;
				}
				if (Singleton<RelicMode>.Instance.isAutoBuyTrainGoods )
				{
						Singleton<MallMode>.Instance.ShowAutoBuyViewAndClose((uint) vo.id, "relicView"+vo.id, true, 
						delegate {
							btn_AutoTrain.SetActive (false);
							btn_StopTrain.SetActive (true);
							btn_Train.isEnabled = false;
							Singleton<RelicControl>.Instance.Train (NowRelicID,Singleton<RelicMode>.Instance.isAutoBuyTrainGoods);
						},
						delegate{
							btn_AutoTrain.SetActive (true);
							btn_StopTrain.SetActive (false);
							btn_Train.isEnabled = true;
							Singleton<RelicMode>.Instance.isAutoTrain = false;
						},
						delegate {
							OnStopTrainClick (null);
						});
					}
				}
			}
		
		/// <summary>
		/// 点击自动训练停止回调
		/// </summary>
		/// <param name="go">Go.</param>
		private void OnStopTrainClick(GameObject go)
		{
			// Clearing isAutoTrain makes any pending WaitToTrain skip its click.
			btn_AutoTrain.SetActive (true);
			btn_StopTrain.SetActive (false);
			btn_Train.isEnabled = true;
			Singleton<RelicMode>.Instance.isAutoTrain = false;
		}
		
		/// <summary>
		/// 点击突破
		/// </summary>
		private void OnBtnBreakClick(GameObject go)
		{
			// Same flow as OnBtnTrainClick, with the cost taken from the break row for the relic's
			// level and type.
			PRelic relic = Singleton<RelicMode>.Instance.GetPrelicByID (NowRelicID);
			if(relic == null)return;
			SysRelicVo relicVo = BaseDataMgr.instance.GetDataById<SysRelicVo> (NowRelicID);
			SysRelicBreak info = Singleton<RelicMode>.Instance.GetManCountInBreak(relic.lvl,(int)relicVo.type);
			SysItemVo vo = BaseDataMgr.instance.GetDataById<SysItemVo> (info.cost [0]);
            if (IsCanBreak)
            {
                Singleton<RelicControl>.Instance.Break(NowRelicID, Singleton<RelicMode>.Instance.isAutoBuyBreakGoods);
            }
            else
            {
                if(Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)vo.id,-1) < info.cost[1] &&
                        !Singleton<RelicMode>.Instance.isAutoBuyBreakGoods)
                {
                    Singleton<GoodsGuideToGetView>.Instance.OpenTheView((uint)vo.id,true);
                    return;
				}
				if (Singleton<RelicMode>.Instance.isAutoBuyBreakGoods )
				{
						Singleton<MallMode>.Instance.ShowAutoBuyViewAndClose((uint) vo.id, "relicView"+vo.id, true, 
						delegate {
							Singleton<RelicControl>.Instance.Break (NowRelicID,Singleton<RelicMode>.Instance.isAutoBuyBreakGoods);
						},
						delegate {
						},
						delegate {

						});
					}
				}
			}
		
		/// <summary>
		/// 点击自动突破
		/// </summary>
		/// <param name="go">Go.</param>
		private void OnBtnAutoBreakClick(GameObject go)
		{
			// Mirrors OnBtnAutoTrainClick for breaking, using isAutoBreck and the break buttons.
			Singleton<RelicMode>.Instance.isAutoBreck = true;
			PRelic relic = Singleton<RelicMode>.Instance.GetPrelicByID (NowRelicID);
			if(relic == null)return;
			SysRelicVo relicVo = BaseDataMgr.instance.GetDataById<SysRelicVo> (NowRelicID);
			SysRelicBreak info = Singleton<RelicMode>.Instance.GetManCountInBreak (relic.lvl,(int)relicVo.type);
			SysItemVo vo = BaseDataMgr.instance.GetDataById<SysItemVo> (info.cost [0]);
            if (IsCanBreak)
            {
                btn_AutoBreak.SetActive(false);
                btn_StopBreak.SetActive(true);
                btn_Break.isEnabled = false;
                Singleton<RelicControl>.Instance.Break(NowRelicID, Singleton<RelicMode>.Instance.isAutoBuyBreakGoods);
            }
            else
            {
                if (Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)vo.id,-1) < info.cost[1] &&
                       !Singleton<RelicMode>.Instance.isAutoBuyBreakGoods)
                {
                    Singleton<GoodsGuideToGetView>.Instance.OpenTheView((uint)vo.id, true);
                    Singleton<RelicMode>.Instance.isAutoBreck = false;
                    return;
				}
				if (Singleton<RelicMode>.Instance.isAutoBuyBreakGoods )
				{
						Singleton<MallMode>.Instance.ShowAutoBuyViewAndClose((uint) vo.id, "relicView"+vo.id, true, 
						delegate {
							btn_AutoBreak.SetActive(false);
							btn_StopBreak.SetActive(true);
							btn_Break.isEnabled = false;
							Singleton<RelicControl>.Instance.Break (NowRelicID,Singleton<RelicMode>.Instance.isAutoBuyBreakGoods);
						},
						delegate{
							btn_AutoBreak.SetActive(true);
							btn_StopBreak.SetActive(false);
							btn_Break.isEnabled = true;
							Singleton<RelicMode>.Instance.isAutoBreck = false;
						},
						delegate {
							OnStopBreakClick (null);
						});
					}
				}
			}
		
		/// <summary>
		/// 点击自动突破停止回调
		/// </summary>
		/// <param name="go">Go.</param>
		private void OnStopBreakClick(GameObject go)
		{
			// Clearing isAutoBreck makes any pending WaitToBreak skip its click.
			btn_AutoBreak.SetActive(true);
			btn_StopBreak.SetActive(false);
			btn_Break.isEnabled = true;
			Singleton<RelicMode>.Instance.isAutoBreck = false;
		}

		/// <summary>
		/// 提示消息Message：
		/// type: 1-训练提示；2-突破提示
		/// times：1-表示训练一次或者突破一次；>1-一键训练/一键突破
		/// add：对应训练或者突破增加的值
		/// </summary>
		/// <param name="type">Type.</param>
		/// <param name="times">Times.</param>
		/// <param name="add">Add.</param>
		public void ChangeMessage(byte type, byte times, uint add)
		{
			// Does nothing while the view is closed. Otherwise each call clones the template into
			// MessagePool and passes times on, so a single action and a batch may be shown
			// differently.
			if (IsOpened == true)
			{
				GameObject go = NGUITools.AddChild(MessagePool, item.gameObject);
				string message = SetMessage (type, times, add);
				go.GetComponent<FightAwakeMessageView> ().SetInfo (message);
				go.GetComponent<FightAwakeMessageView> ().SetInfoType (times);
				go.SetActive (true);
			}
		}

		/// <summary>
		/// types 1 and 2 select the train or break wording, and times 1 or above 1 selects the
		/// single or batch form. For example, type 1, times 5, add 40 reads word 2300, "5", word
		/// 2400, "40", word 2500. Any other combination returns an empty string.
		/// </summary>
		private string SetMessage(byte types, byte times, uint add)
		{
			string message = string.Empty;
			if (types == 1)
			{
				if (times == 1)
				{
					message = LanguageManager.GetWord ("RelicView_2100")+add+LanguageManager.GetWord ("RelicView_2200");
				}
				else if (times > 1)
				{
					message = LanguageManager.GetWord ("RelicView_2300")+ times +LanguageManager.GetWord ("RelicView_2400")+add+LanguageManager.GetWord ("RelicView_2500");
				}
			}
			else if (types == 2)
			{
				if (times == 1)
				{
					message = LanguageManager.GetWord ("RelicView_2600")+add+LanguageManager.GetWord ("RelicView_2700");
				}
				else if (times > 1)
				{
					message = LanguageManager.GetWord ("RelicView_2800")+ times +LanguageManager.GetWord ("RelicView_2900")+add+LanguageManager.GetWord ("RelicView_3000");
				}
			}
			return message;
		}
	}
}
