/*
 * Drives a panel that lists fight-spirit entries, shows the selected one's model, attributes and
 * skills, and lets the player train it while it is below ten stars or break it once it reaches
 * ten, either by hand or in a repeating auto mode. On open, config rows and the player's records
 * are merged into mData by UpdateList, which sorts them and rebuilds the left toggle list through
 * UpdateMenu. Choosing a toggle runs OnSlectFightAwakeChange, which calls UpdateTalent to set
 * NowID, refresh cost counts and let InitPanel pick the full, unowned, train or break layout. The
 * auto modes are the isAutoTrain and isAutoBreak flags, which Update polls every frame; it sends a
 * request while is_SendTrain or is_SendBreak is set, and checkAuto stops the mode when the cost
 * item runs out and cannot be bought. Events from the fight-awake model received through
 * DataUpdated re-run the list, train or break setup, while goods and fortune events refresh cost
 * counts and the hint sprites on each entry.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using Assets.Scripts.com.game.consts;
using Assets.Scripts.com.game.module.Role.Goods;
using Com.Game.Module.Role;

using Com.Game.Module.Manager;
using com.game.Public.Confirm;
using com.game.vo;
using com.game.Public.Message;
using com.game.manager;
using com.game.consts;
using com.game.module.test;
using com.game.data;
using com.game.module.Mall;
using com.elrinia.bases.display.character;


namespace com.game.module.FightAwake
{
	/// <summary>
	/// Derives from BaseView parameterized with itself; the overrides in the first region supply
	/// the asset bundle path, layer, panel id and money bar flag that BaseView consumes.
	/// </summary>
	class FightAwakeView : BaseView<FightAwakeView>
	{
		#region 基础配置
		public override string url
		{
			get
			{
				return "UI/FightAwake/FightAwakeView.assetbundle";
			}
		}

		public override com.game.module.test.ViewLayer layerType
		{
			get
			{
				return com.game.module.test.ViewLayer.MiddleLayer;
			}
		}

		public override bool isDestroy
		{
			get
			{
				return true;
			}
		}

		public override int panelID
		{
			get
			{
				return 234;
			}
		}

        public override bool IsShowMoney
        {
            get
            {
                return true;
            }
        }
		#endregion

		#region 左侧按钮
		/// <summary>
		/// One cloned menu entry per config row, created in Init; UpdateMenu and
		/// UpdateFightCanUpTips index it in step with the current page's entries.
		/// </summary>
		List<GameObject> toggles;
		GameObject none;
		GameObject have;
		Button btn_change;
		GameObject modelContianer;
		SpinWithMouse spin;

		GameObject MessagePool;
		UILabel skillName;
		UILabel labSkillDesc;
		GameObject right;
		GameObject right2;
		UIToggle ckb_train;
		UIToggle ckb_break;
		UIToggle ckb_impress;

		UIToggle Auto_Train;
		UIToggle Auto_Break;

		Button btn_Awake;
		Button btn_AutoTrain;
		Button btn_Train;
		Button btn_Break;
		Button btn_AutoBreak;
		Button btn_StopTrain;
		Button btn_StopBreak;
		UILabel lbl_Train;
		UILabel lbl_NextTrain;
		ItemContainer T_item;
		ItemContainer B_Item;
		UILabel T_num;
		UILabel B_num;
		ItemContainer itemNeed;
		UILabel desc;
		UISlider sli_Train;
		UISlider sli_Break;
		UILabel attackPower;
        GameObject tips;
        GameObject TrainObj;
        GameObject BreakObj;
        GameObject NullObj;
        GameObject FullObj;
        Button CloseTips;
        UILabel T_sli_value;
        UILabel B_sli_value;
		/// <summary>
		/// Config rows loaded in HandleAfterOpenView; UpdateList iterates this, so it must be
		/// filled before the first UpdateList call.
		/// </summary>
		List<SysFightAwakeVo> smList;
		/// <summary>
		/// Ten star sprites, where index 0 is star 1; SetStars lights the first num of them.
		/// </summary>
		List<UISprite> stars = new List<UISprite>();
		/// <summary>
		/// Hidden template row inside MessagePool; ChangeMessage clones it for each floating result
		/// message.
		/// </summary>
		FightAwakeMessageView item;
		UIGrid Grid;
		UILabel Modelname;
		/// <summary>
		/// The four skill slots skillIcon0 to skillIcon3; InitSkill indexes these by position.
		/// </summary>
		List<GameObject> skills = new List<GameObject>();
		GameObject FightVo;
		UIGrid FightVoGrid;
		UISlider S_sli;
		UILabel S_sli_value;
		ItemContainer S_item;
        UISlider F_sli;
        UILabel F_sli_value;

		UILabel titleLabel;
		GameObject fightAwake;
		UISprite impressHHHD;

		/// <summary>
		/// Looks up every child widget by its path under the panel, wires button and toggle
		/// handlers, and clones the left-side menu template.
		/// </summary>
		protected override void Init()
		{
			impressHHHD = this.FindInChild<UISprite>("function/chb_impress/hhhd");
			fightAwake = FindChild("fightAwake");

			titleLabel = FindChild("biaoti/label").GetComponent<UILabel>();

			modelContianer = FindChild("fightAwake/modelContianer");
			Grid = this.FindInChild<UIGrid>("fightAwake/Grid");

            // Exactly four slots are collected, so InitSkill can show at most four skills.
            for (int i = 0; i < 4; i++)
            {
                GameObject skilsl = FindChild("fightAwake/Grid/skillIcon" + i);
                skills.Add(skilsl);
            }

            attackPower = this.FindInChild<UILabel>("fightAwake/AttaPower");

            NGUITools.SetActive(attackPower, true);

            lbl_Train = this.FindInChild<UILabel>("fightAwake/atts");
            lbl_NextTrain = this.FindInChild<UILabel>("fightAwake/nextatts");

            TrainObj = FindChild("fightAwake/right/train");
            BreakObj = FindChild("fightAwake/right/break");
            NullObj = FindChild("fightAwake/right/hav");
            NullObj.SetActive(false);
            FullObj = FindChild("fightAwake/right/Full");
            FullObj.SetActive(false);

            btn_AutoTrain = this.FindInChild<Button>("fightAwake/right/train/btn_AutoTrain");
            btn_Train = this.FindInChild<Button>("fightAwake/right/train/btn_Train");
            btn_StopTrain = this.FindInChild<Button>("fightAwake/right/train/btn_StopTrain");
            // Both stop buttons start hidden and are shown only while an auto mode is running.
            btn_StopTrain.onClick = btn_StopAutoTrain;

            btn_Break = this.FindInChild<Button>("fightAwake/right/break/btn_Break");
            btn_AutoBreak = this.FindInChild<Button>("fightAwake/right/break/btn_AutoBreak");
            btn_StopBreak = this.FindInChild<Button>("fightAwake/right/break/btn_StopBreak");
            btn_StopBreak.onClick = btn_StopAutoBreak;
            btn_StopTrain.SetActive(false);
            btn_StopBreak.SetActive(false);
            

            Auto_Train = this.FindInChild<UIToggle>("fightAwake/right/train/auto");
            Modelname = this.FindInChild<UILabel>("fightAwake/Modelname");

            MessagePool = FindChild("fightAwake/right/MessagePool");
            // The row named 0 under MessagePool becomes the message template.
            item = FindChild("fightAwake/right/MessagePool/0").AddMissingComponent<FightAwakeMessageView>();

            // Both auto-buy toggles start from the flags kept in FightAwakeMode and write back on
            // every change, so the choice outlives this view while the mode lives.
            Auto_Train.value = Singleton<FightAwakeMode>.Instance.isAutoBuyTrain;

            EventDelegate.Add(Auto_Train.onChange, delegate ()
             {
                 Singleton<FightAwakeMode>.Instance.isAutoBuyTrain = Auto_Train.value;
             });


            Auto_Break = this.FindInChild<UIToggle>("fightAwake/right/break/auto");
            Auto_Break.value = Singleton<FightAwakeMode>.Instance.isAutoBuyBreak;

            EventDelegate.Add(Auto_Break.onChange, delegate ()
             {
                 Singleton<FightAwakeMode>.Instance.isAutoBuyBreak = Auto_Break.value;
             });


            // initContainer returns the container itself, which allows the chained assignment.
            T_item = FindChild("fightAwake/right/train/Item").AddMissingComponent<ItemContainer>().initContainer();
            B_Item = FindChild("fightAwake/right/break/Item").AddMissingComponent<ItemContainer>().initContainer();
            S_item = FindChild("fightAwake/right/hav/Item").AddMissingComponent<ItemContainer>().initContainer();

            T_num = NGUITools.FindInChild<UILabel>(T_item.gameObject, "num");
            B_num = NGUITools.FindInChild<UILabel>(B_Item.gameObject, "num");

            itemNeed = FindChild("fightAwake/none/Item1").AddMissingComponent<ItemContainer>().initContainer();
            desc = this.FindInChild<UILabel>("fightAwake/none/desc");


            sli_Train = this.FindInChild<UISlider>("fightAwake/right/train/slider");
            sli_Break = this.FindInChild<UISlider>("fightAwake/right/break/slider");
			S_sli= this.FindInChild<UISlider>("fightAwake/right/hav/slider");
            F_sli = this.FindInChild<UISlider>("fightAwake/right/Full/slider");

            T_sli_value = this.FindInChild<UILabel>("fightAwake/right/train/slider/value");
			B_sli_value = this.FindInChild<UILabel>("fightAwake/right/break/slider/value");
			S_sli_value = this.FindInChild<UILabel>("fightAwake/right/hav/slider/value");
            F_sli_value = this.FindInChild<UILabel>("fightAwake/right/Full/slider/value");

            // While an auto mode runs, the first press only clears both flags and leaves the panel
            // open; a second press, with both flags now false, closes it.
            this.FindInChild<Button>("btn_close").onClick = (GameObject o) =>
            {
                if (!isAutoTrain && !isAutoBreak)
                {
                    CloseView();
                }

                isAutoTrain = false;
                isAutoBreak = false;
            };
            
			toggles = new List<GameObject>();
			FightVoGrid = this.FindInChild<UIGrid>("fightAwake/left/grid");
            FightVo = FindChild("fightAwake/left/grid/0");
            FightVo.SetActive(false);

            // One toggle is cloned per config row (PageNum), so a single page can hold every
            // configured entry.
            for (int i = 0; i < PageNum; i++)
            {
                GameObject go = NGUITools.AddChild(FightVoGrid.gameObject, FightVo);
                toggles.Add(go);
            }


			none = FindChild("fightAwake/none");
			have = FindChild("fightAwake/have");

			btn_change = this.FindInChild<Button>("fightAwake/have/btn_change");
			btn_change.onClick = OnChange;

			btn_Awake = this.FindInChild<Button>("fightAwake/none/btn_awake");
			modelContianer = FindChild("fightAwake/modelContianer");
			spin = modelContianer.GetComponent<SpinWithMouse>();

            tips = FindChild("fightAwake/Tips");

            CloseTips = this.FindInChild<Button>("fightAwake/Tips/close");
            CloseTips.onClick = closeTips;

            skillName = this.FindInChild<UILabel>("fightAwake/Tips/name");
            labSkillDesc = this.FindInChild<UILabel>("fightAwake/Tips/skillDesc");

            right = FindChild("fightAwake/right");
            right2 = FindChild("fightAwake/right2");

            ckb_train = this.FindInChild<UIToggle>("function/chb_train");
            ckb_impress = this.FindInChild<UIToggle>("function/chb_impress");
            ckb_break = this.FindInChild<UIToggle>("function/chb_break");
            // The break tab is hidden; train and break share OnStateChange, so only the train tab
            // and impress tab are selectable.
            ckb_break.SetActive(false);
            ckb_train.onStateChange = ckb_break.onStateChange = OnStateChange;
            ckb_impress.onStateChange = OnStateImpress;

            // Stars are named 1 to 10 under train/stars.
            for (int i = 1; i < 11; i++)
            {
                UISprite star = NGUITools.FindInChild<UISprite>(right, "train/stars/" + i);
                stars.Add(star);
            }

            // Hands the embedded MainImpressView object to its singleton so OnStateImpress can
            // open it inside this panel.
            Singleton<MainImpressView>.Instance.gameObject = FindChild("MainImpressView");
		}
		#endregion

		#region view界面打开回调
		/// <summary>
		/// Picks the initial tab from currentClickNavID, loads config, asks FightAwakeControl for
		/// fresh info and builds the list from the records already cached in FightAwakeMode.
		/// </summary>
		protected override void HandleAfterOpenView()
		{
            switch (currentClickNavID)
            {
                case FIGHTAWAKE_TYPE.TRAIN:
                    // The coroutine sets the toggle one frame later, after the ckb_train
                    // assignment at the end of this method, so when IMPRESS was requested its
                    // toggle is the last one set.
                    ckb_train.StartCoroutine(delayToChangeToggle(ckb_train));
                    break;
                case FIGHTAWAKE_TYPE.IMPRESS:
                    ckb_impress.StartCoroutine(delayToChangeToggle(ckb_impress));
                    break;
            }

            // Must precede UpdateList, which reads smList.
            smList = BaseDataMgr.instance.GetDataListByType<SysFightAwakeVo>();
			Singleton<FightAwakeControl>.Instance.GetInfo();
			UpdateList(Singleton<FightAwakeMode>.Instance.fightSpiritlist);
			ckb_train.value = true;
		}

        /// <summary>
        /// Yielding 0 waits one frame before forcing the toggle on; startsActive is also set so the
        /// toggle keeps that state.
        /// </summary>
        IEnumerator delayToChangeToggle(UIToggle toggle)
        {
            yield return 0;
            toggle.startsActive = true;
            toggle.value = true;
        }
		#endregion

		#region 关闭时回调
		/// <summary>
		/// Before closing, asks FightAwakeMode to recheck the red-point state and refresh its tips.
		/// </summary>
		protected override void HandleBeforeCloseView()
		{
			Singleton<FightAwakeMode>.Instance.DataUpdate(FightAwakeMode.CHECK_FIGHT_AWAKE_RED_POIINT);

			Singleton<FightAwakeMode>.Instance.SetRedTips();
		}
		#endregion

		#region 帧更新
		/// <summary>
		/// Runs both auto loops each frame and also shows the impress hint sprite whenever
		/// ImpressMode asks for it.
		/// </summary>
		public override void Update()
		{
            NGUITools.SetActive(impressHHHD, Singleton<ImpressMode>.Instance.isShowHHHD);

            // While auto train runs, the manual train and break buttons and both auto-buy toggles
            // are locked so the settings cannot change mid-loop.
            if (isAutoTrain)
            {
                Auto_Train.GetComponent<BoxCollider>().enabled = false;
                btn_Train.isEnabled = false;

                Auto_Break.GetComponent<BoxCollider>().enabled = false;
                btn_Break.isEnabled = false;

                PCustomDataType.PFightSpirit info = Singleton<FightAwakeMode>.Instance.GetPFight(NowID);

                SysFightAwakeStar TrainInfo = BaseDataMgr.instance.GetTrainInfo(info.star, info.lvl);
                SysItemVo itemvo = BaseDataMgr.instance.getGoodsVo(TrainInfo.cost[0]);
                PCustomDataType.PLimitGoods plg = Singleton<MallMode>.Instance.GetPLimitgoods(5, (uint)itemvo.id);

                // With none of the cost item in the bag, checkAuto decides whether buying can
                // continue; on failure it has already cleared isAutoTrain, and returning here also
                // skips the break block for this frame.
                if (Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)itemvo.id) <= 0)
                    if (!checkAuto(itemvo))
                    {
                        return;
                    }

                // is_SendTrain gates the request so one Train call (with 10 as its last argument)
                // goes out per true value; the flag is re-armed by btn_AutoTrainClick and is
                // public.
                if (is_SendTrain)
                {
                    is_SendTrain = false;
                    Singleton<FightAwakeControl>.Instance.Train(NowID, Singleton<FightAwakeMode>.Instance.isAutoBuyTrain, 10);
                }
            }
            else
            {
                // When auto train is off, controls are re-enabled and the start button is restored
                // on every frame.
                btn_Train.isEnabled = true;
                Auto_Train.GetComponent<BoxCollider>().enabled = true;

                btn_StopTrain.SetActive(false);
                btn_AutoTrain.SetActive(true);
            }

            // Mirrors the train loop, using the break cost row looked up by fsId and lvl and
            // sending Train_Up.
            if (isAutoBreak)
            {
                Auto_Break.GetComponent<BoxCollider>().enabled = false;
                btn_Break.isEnabled = false;
                PCustomDataType.PFightSpirit info = Singleton<FightAwakeMode>.Instance.GetPFight(NowID);

                SysFightAwakeBreak BreakInfo = BaseDataMgr.instance.GetBreakInfo(info.fsId, info.lvl);

                SysItemVo itemvo = BaseDataMgr.instance.getGoodsVo(BreakInfo.cost[0]);
                PCustomDataType.PLimitGoods plg = Singleton<MallMode>.Instance.GetPLimitgoods(5, (uint)itemvo.id);

                if (Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)itemvo.id) <= 0)
                    if (!checkAuto(itemvo, true))
                    {
                        return;
                    }

                // Unlike the train branch, the flag is cleared after the call rather than before
                // it.
                if (is_SendBreak)
                {
                    Singleton<FightAwakeControl>.Instance.Train_Up(NowID, Singleton<FightAwakeMode>.Instance.isAutoBuyBreak, 10);
                    is_SendBreak = false;
                }
            }
            else
            {
                btn_Break.isEnabled = true;
                Auto_Break.GetComponent<BoxCollider>().enabled = true;

                btn_StopBreak.SetActive(false);
                btn_AutoBreak.SetActive(true);
            }
		}
		#endregion

		#region 封装过的方法
		/// <summary>
		/// Shows a confirm dialog built from a localized template filled with the spirit name, item
		/// count and item name; only confirming sends Relive for fsid.
		/// </summary>
		void OnAwake(uint fsid, uint goodsid, uint goodsCount, string FightName)
		{
            string goodsName = BaseDataMgr.instance.GetDataById<SysItemVo>(goodsid).name;
			string message = string.Format(LanguageManager.GetWord("FightAwakeView_900"), FightName, goodsCount, goodsName);
            ConfirmMgr.Instance.ShowCommonAlert(message, "OK_CANCEL", () =>
			{
				Singleton<FightAwakeControl>.Instance.Relive(fsid);
			});
		}

		/// <summary>
		/// Sends SpiritChoose only for an entry whose state is 0; OnSlectFightAwakeChange disables
		/// this button when state is 1.
		/// </summary>
		void OnChange(GameObject go)
		{
			if (curFightSpiritData.state == 0)
			{
				Singleton<FightAwakeControl>.Instance.SpiritChoose(curFightSpiritData.fsId);
			}
		}

		#endregion

		#region 数据
		/// <summary>
		/// Re-reads the config list on every access, so the page size always equals the number of
		/// config rows.
		/// </summary>
		public int PageNum
		{
			get
			{
				List<SysFightAwakeVo> smList = BaseDataMgr.instance.GetDataListByType<SysFightAwakeVo>();
				return smList.Count;
			}

		}

		/// <summary>
		/// Returns the slice of mData for curPage; on the last page it takes the remainder, e.g.
		/// with 8 per page, 10 entries and curPage 2 it returns 2 entries starting at index 8.
		/// </summary>
		public List<FightSpiritData> CurPageData
		{
			get
			{
                int itemCount = PageNum;
                // With a single page and curPage 1 this yields mData.Count, so an empty mData
                // gives an empty range.
                if (curPage == totalPage)
                {
                    itemCount = mData.Count - (curPage - 1) * PageNum;
                }
                return mData.GetRange((curPage - 1) * PageNum, itemCount);
			}
		}

		/// <summary>
		/// Tab identifiers; HandleAfterOpenView only acts on TRAIN and IMPRESS.
		/// </summary>
		public enum FIGHTAWAKE_TYPE
		{
			TRAIN = 1,
			BREAK = 2,
            IMPRESS = 3
		}

		/// <summary>
		/// Auto-mode flags polled by Update; many handlers clear them, and OnSlectFightAwakeChange
		/// treats a set flag as a request to stop rather than to switch.
		/// </summary>
		bool isAutoTrain;
		/// <summary>
		/// Armed by btn_AutoTrainClick and consumed by Update, so each arming sends a single
		/// request.
		/// </summary>
		public bool is_SendTrain = true;
		bool isAutoBreak;
		public bool is_SendBreak = true;
		float time = 0.4f;

		//页数
		int totalPage = 1;
		//当前的页数 
		int curPage = 1;

        uint NowFightID;
        bool T_isFull = false;
        bool B_isFull = false;

		UIToggle curTab;
		public FIGHTAWAKE_TYPE currentClickNavID = FIGHTAWAKE_TYPE.TRAIN;
		List<GameObject> FightList = new List<GameObject>();
		/// <summary>
		/// fsId of the selected entry, set in UpdateTalent and read by Update, InitPanel,
		/// UpdateItemCount, DataUpdated and CreateMode.
		/// </summary>
		uint NowID;

		/// <summary>
		/// Moves back one page and rebuilds the menu; it does nothing on page 1.
		/// </summary>
		void onBtnLeft(GameObject go = null)
		{
			if (curPage > 1)
			{
				curPage--;
				UpdateMenu();
			}
		}
		#endregion

		#region 根据传入的ID刷新面板
		/// <summary>
		/// Builds the preview for a spirit the player does not have: the train and break sections
		/// are hidden, the combine cost is shown, and attributes and skills are rendered from a
		/// placeholder record at level 1 with 0 stars.
		/// </summary>
		public void ShowInfomaction(uint id)
		{
			SysFightAwakeVo info = BaseDataMgr.instance.GetDataById<SysFightAwakeVo>(id);
			// The level 9 break row is used only for its skill list.
			SysFightAwakeBreak FightInfo = BaseDataMgr.instance.GetBreakInfo(id, 9);

            TrainObj.SetActive(false);
            BreakObj.SetActive(false);

            sli_Train.value = 0;

            sli_Train.SetActive(true);

            T_item.SetActive(true);

            btn_AutoTrain.isEnabled = false;
            btn_Train.isEnabled = false;

			Modelname.text = info.name;

            List<uint> idskills = new List<uint>();

            // Only when condition[0] is 0 can the spirit be awakened from items; otherwise
            // condition_desc explains the requirement and the awaken button is hidden.
            if (info.condition[0] == 0)
            {
                itemNeed.setGoods(info.combine[0], 0);
                itemNeed.updateGoodsSprite(true);
                itemNeed.SetActive(true);

                int count = (int)info.combine[1];

                int goodsCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag(info.combine[0]);

                // combine[1] is the required count; e.g. needing 5 with 3 in the bag hides the
                // button, shows desc and labels the item "3/5".
                if (count > goodsCount)
                {
                    btn_Awake.SetActive(false);
                    NGUITools.SetActive(desc, true);
                    desc.text = info.condition_desc;
                }
                else
                {
                    NGUITools.SetActive(desc, false);
                    btn_Awake.SetActive(true);
                    btn_Awake.onClick = (GameObject o) =>
                    {
                        OnAwake(id, info.combine[0], info.combine[1], info.name);
                    };
                }

                UILabel numLabel = NGUITools.FindInChild<UILabel>(itemNeed.gameObject, "num");
                numLabel.text = goodsCount + "/" + count;
            }
			else
			{
                itemNeed.SetActive(false);
                btn_Awake.SetActive(false);
                NGUITools.SetActive(desc, true);
                desc.text = info.condition_desc;
			}

            // job is 1-based, so row job - 1 of getskill holds this job's skill ids.
            foreach (var item in FightInfo.getskill[MeVo.instance.job - 1])
            {
                idskills.Add(item);
            }

			// The placeholder record lets InitAttr show what the spirit gives at level 1 before it
			// is owned.
			PCustomDataType.PFightSpirit LockInfo = new PCustomDataType.PFightSpirit();
            LockInfo.fsId = id;
            LockInfo.lvl = 1;
            LockInfo.star = 0;

			Modelname.text = SetName(id, 1);
			InitAttr(LockInfo);
            InitSkill(id, idskills, true);
		}
		#endregion

		#region 训练龙魂
		/// <summary>
		/// Shows the star progress and rebinds the train buttons for this record; it also clears
		/// isAutoBreak, since only one of the two modes applies at a time.
		/// </summary>
		public void InitTrain(PCustomDataType.PFightSpirit info, uint addexp = 0, byte times = 0)
		{
			isAutoBreak = false;
			NowFightID = info.fsId;

			SysFightAwakeStar TrainInfo = BaseDataMgr.instance.GetTrainInfo(info.star, info.lvl);

            int Max = TrainInfo.exp;
			SetStars(info.star);
			// Slider fill is exp over the row's exp cap; e.g. exp 30 with cap 120 gives 0.25 and
			// the label "30/120".
			sli_Train.value = (float)info.exp / Max;
			T_sli_value.text = info.exp + "/" + Max;

			// The handlers capture this call's info and cost[1], so they stay current only because
			// InitTrain runs again after each train update.
			btn_Train.onClick = (GameObject o) =>
			{
				btn_TrainClick(info, Auto_Train.value, TrainInfo.cost[1]);
			};

			btn_AutoTrain.onClick = (GameObject o) =>
			{
				btn_AutoTrainClick(info, Auto_Train.value, TrainInfo.cost[1]);

			};

            // Attributes are redrawn only while the panel is open, because this is also reached
            // from DataUpdated.
            if (IsOpened)
            {
                InitAttr(info);
            }
		}

		void btn_StopAutoTrain(GameObject go)
		{
			btn_StopTrain.SetActive(false);
			btn_AutoTrain.SetActive(true);
			isAutoTrain = false;
		}

		/// <summary>
		/// With enough items in the bag (T_isFull, set by UpdateItemCount) this sends one Train
		/// request; otherwise it opens the get-item guide when auto-buy is off, or the auto-buy
		/// dialog whose first callback sends the request when it is on.
		/// </summary>
		void btn_TrainClick(PCustomDataType.PFightSpirit info, bool Train_isAutoBuy, uint count)
		{
            SysFightAwakeStar TrainInfo = BaseDataMgr.instance.GetTrainInfo(info.star, info.lvl);
            SysItemVo itemvo = BaseDataMgr.instance.getGoodsVo(TrainInfo.cost[0]);
            PCustomDataType.PLimitGoods plg = Singleton<MallMode>.Instance.GetPLimitgoods(1, (uint)itemvo.id);

            // This branch also swaps in the stop button even though no auto mode is started here.
            if (T_isFull)
            {
                btn_StopTrain.SetActive(true);
                btn_AutoTrain.SetActive(false);
                Singleton<FightAwakeControl>.Instance.Train(info.fsId, Train_isAutoBuy, 1);
            }
            else
            {
                // T_isFull false already means the bag holds fewer than count, so this test
                // reduces to auto-buy being off.
                if (Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)itemvo.id) < count && !Train_isAutoBuy)
                {
                    Singleton<GoodsGuideToGetView>.Instance.OpenTheView((uint)itemvo.id, true);
                }
                else if (Train_isAutoBuy)
                {
                    Singleton<MallMode>.Instance.ShowAutoBuyViewAndClose((uint)itemvo.id, "fightawakeView" + itemvo.id, true, () =>
                        {
                            Singleton<FightAwakeControl>.Instance.Train(info.fsId, Train_isAutoBuy, 1);
                        }, () =>
                        {
                        }, () =>
                        {

                        });
                }
            }
		}

		/// <summary>
		/// Starts auto train: it arms is_SendTrain and either sets isAutoTrain at once when the bag
		/// holds enough, or lets the auto-buy dialog decide, where the first callback starts the
		/// loop and the other two reset the buttons.
		/// </summary>
		void btn_AutoTrainClick(PCustomDataType.PFightSpirit info, bool Train_isAutoBuy, uint count)
		{
			// Armed before any check, so the first Update pass after the mode starts sends a
			// request.
			is_SendTrain = true;
			SysFightAwakeStar TrainInfo = BaseDataMgr.instance.GetTrainInfo(info.star, info.lvl);
			SysItemVo itemvo = BaseDataMgr.instance.getGoodsVo(TrainInfo.cost[0]);

            // An empty bag with no affordable purchase ends the start here; checkAuto has already
            // shown the message.
            if (Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)itemvo.id) <= 0)
				if (!checkAuto(itemvo))
				{
					return;
				}

            if (T_isFull)
            {
                btn_StopTrain.SetActive(true);
                btn_AutoTrain.SetActive(false);
                isAutoTrain = true;
            }
            else
            {
                if (Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)itemvo.id) < count && !Train_isAutoBuy)
                {
                    Singleton<GoodsGuideToGetView>.Instance.OpenTheView((uint)itemvo.id, true);
                }
                else if (Train_isAutoBuy)
                {
                    // The dialog key is the fixed prefix plus the item id, so each cost item gets
                    // its own key.
                    Singleton<MallMode>.Instance.ShowAutoBuyViewAndClose((uint)itemvo.id, "fightawakeView" + itemvo.id, true, () =>
                    {
                        btn_StopTrain.SetActive(true);
                        btn_AutoTrain.SetActive(false);
                        isAutoTrain = true;
                    }, () =>
                    {
                        btn_StopTrain.SetActive(false);
                        btn_AutoTrain.SetActive(true);
                        isAutoTrain = false;
                    }, () =>
                    {
                        btn_StopTrain.SetActive(false);
                        btn_AutoTrain.SetActive(true);
                        isAutoTrain = false;
                    });
                }
            }

		}

		/// <summary>
		/// Adds a floating message under MessagePool for a train or break result; it does nothing
		/// while the panel is closed.
		/// </summary>
		public void ChangeMessage(byte type, byte times, uint add)
		{
			if (IsOpened)
			{
				GameObject go = NGUITools.AddChild(MessagePool, item.gameObject);
				string attstr = SetMessage(type, times, add);
				go.GetComponent<FightAwakeMessageView>().SetInfo(attstr);
				// times is a byte and 10 an int, so integer division applies: 10 gives 1, 25 gives
				// 2 and any value below 10 gives 0.
				go.GetComponent<FightAwakeMessageView>().SetInfoType(times / 10);
				go.SetActive(true);
			}
		}
		#endregion

		#region 关闭和初始化状态

		/// <summary>
		/// Shows the train section and hides the break section.
		/// </summary>
		public void CloseBreak()
		{
			TrainObj.SetActive(true);
            BreakObj.SetActive(false);
		}

		/// <summary>
		/// Shows the break section and hides the train section.
		/// </summary>
		public void CloseTrain()
		{
            BreakObj.SetActive(true);
			TrainObj.SetActive(false);
		}

		/// <summary>
		/// The break counterpart of InitTrain: it shows bless progress against the cap from
		/// GetMaxBreakNum, rebinds the break buttons and clears isAutoTrain.
		/// </summary>
		public void InitBreak(PCustomDataType.PFightSpirit info, uint addbless = 0, byte times = 0)
		{
			isAutoTrain = false;
			NowFightID = info.fsId;

			//fight awake info
			SysFightAwakeBreak BreakInfo = BaseDataMgr.instance.GetBreakInfo(info.fsId, info.lvl);
			// The cap is the first value of the last lvup row, so the bar measures bless toward
			// the final step.
			int Max = GetMaxBreakNum(BreakInfo);

			// E.g. bless 125 with a cap of 500 fills the bar to 0.25 and reads "125/500".
			sli_Break.value = (float)info.bless / Max;
			B_sli_value.text = info.bless + "/" + Max;

			int costCount = (int)BreakInfo.cost[1];
			SysItemVo item = BaseDataMgr.instance.getGoodsVo(BreakInfo.cost[0]);

			// Captures this record and cost[1]; DataUpdated code 5 calls InitBreak again so the
			// bindings follow later records.
			btn_Break.onClick = (GameObject o) =>
			{
				btn_BreakClick(info, Auto_Break.value, BreakInfo.cost[1]);
			};

			btn_AutoBreak.onClick = (GameObject o) =>
			{
				btn_AutoBreakClick(info, Auto_Break.value, BreakInfo.cost[1]);
			};

            if (IsOpened)
            {
                InitAttr(info);
                InitSkill(info.fsId, info.skills);
            }
		}

		void btn_StopAutoBreak(GameObject go)
		{
			btn_AutoBreak.SetActive(true);
			btn_StopBreak.SetActive(false);
			isAutoBreak = false;
		}

		/// <summary>
		/// Same flow as btn_TrainClick for Train_Up, but when auto-buy is on and no limited-goods
		/// entry of type 1 exists for the item, it shows a message and sends nothing.
		/// </summary>
		void btn_BreakClick(PCustomDataType.PFightSpirit info, bool Break_isAutoBuy, uint count)
		{
			SysFightAwakeBreak BreakInfo = BaseDataMgr.instance.GetBreakInfo(info.fsId, info.lvl);
			SysItemVo itemvo = BaseDataMgr.instance.getGoodsVo(BreakInfo.cost[0]);
            PCustomDataType.PLimitGoods plg = Singleton<MallMode>.Instance.GetPLimitgoods(1, (uint)itemvo.id);

            if (B_isFull)
            {
                Singleton<FightAwakeControl>.Instance.Train_Up(info.fsId, Break_isAutoBuy, 1);
            }
            else
            {
                if (Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)itemvo.id) < count && !Break_isAutoBuy)
                {
                    Singleton<GoodsGuideToGetView>.Instance.OpenTheView((uint)itemvo.id, true);
                }
                else if (Break_isAutoBuy)
                {
                    // plg is looked up with type 1 here, while checkAuto first looks up type 5.
                    if(plg==null)
                    {
                        MessageManager.Show(LanguageManager.GetWord("FightAwakeView_1000"));
                        return;
                    }

                    Singleton<MallMode>.Instance.ShowAutoBuyViewAndClose((uint)itemvo.id, "fightawakeView" + itemvo.id, true, () =>
                    {
                        Singleton<FightAwakeControl>.Instance.Train_Up(info.fsId, Break_isAutoBuy, 1);
                    }, () =>
                    {
                    }, () =>
                    {

                    });
                }
            }
		}

		/// <summary>
		/// Called when the bag holds none of the cost item and decides whether buying it can
		/// continue. It fails when the player cannot afford the price, and on failure shows a
		/// message chosen by isBreak and by which price entry applied, restores the start button
		/// and clears that mode's flag. It returns true when no price entry exists at all.
		/// </summary>
		bool checkAuto(SysItemVo goods, bool isBreak = false)
		{
			PCustomDataType.PLimitGoods plg = Singleton<MallMode>.Instance.GetPLimitgoods(5, (uint)goods.id);

			// A type 5 entry is checked first; with stock left (count above 0) it fails only when
			// both bindingDiamond and diamond are below its price, e.g. price 50 with 30 bound and
			// 80 normal passes.
			if (plg != null)
			{			
				if (plg.count > 0)
				{
					// Either currency is enough for this entry, unlike the type 1 entries below,
					// which compare against diamond alone.
					if (MeVo.instance.bindingDiamond < plg.price && MeVo.instance.diamond < plg.price)
					{
						if (isBreak)
						{
							MessageManager.Show(LanguageManager.GetWord("FightAwakeView_1100"));
							btn_StopBreak.SetActive(false);
							btn_AutoBreak.SetActive(true);
							isAutoBreak = false;
						}
						else
						{
							MessageManager.Show(LanguageManager.GetWord("FightAwakeView_1200"));
							btn_StopTrain.SetActive(false);
							btn_AutoTrain.SetActive(true);
							isAutoTrain = false;
						}
						return false;
					}
				}
				else
				{
					// A type 5 entry with no count left falls back to the type 1 entry for the
					// same item.
					PCustomDataType.PLimitGoods lp = Singleton<MallMode>.Instance.GetPLimitgoods(1, (uint)goods.id);

					if (lp != null)
					{
						// && binds tighter than ||, so the price applies when count is above 0
						// with sum above 0, or when count is 0.
						if (lp.count > 0 && lp.sum > 0 || lp.count == 0)
						{
							if (MeVo.instance.diamond < lp.price)
							{
								if (isBreak)
								{
									MessageManager.Show(LanguageManager.GetWord("FightAwakeView_1300"));
									btn_StopBreak.SetActive(false);
									btn_AutoBreak.SetActive(true);
									isAutoBreak = false;
								}
								else
								{
									MessageManager.Show(LanguageManager.GetWord("FightAwakeView_1400"));
									btn_StopTrain.SetActive(false);
									btn_AutoTrain.SetActive(true);
									isAutoTrain = false;
								}
								return false;
							}
						}
					}
				}
			}
			else
			{
				// With no type 5 entry, only the type 1 entry is checked, using the same rule as
				// the fallback above.
				PCustomDataType.PLimitGoods lp = Singleton<MallMode>.Instance.GetPLimitgoods(1, (uint)goods.id);

				if (lp != null)
				{
					if (lp.count > 0 && lp.sum > 0 || lp.count == 0)
					{
						if (MeVo.instance.diamond < lp.price)
						{
							if (isBreak)
							{
								MessageManager.Show(LanguageManager.GetWord("FightAwakeView_1500"));
								btn_StopBreak.SetActive(false);
								btn_AutoBreak.SetActive(true);
								isAutoBreak = false;
							}
							else
							{
								MessageManager.Show(LanguageManager.GetWord("FightAwakeView_1600"));
								btn_StopTrain.SetActive(false);
								btn_AutoTrain.SetActive(true);
								isAutoTrain = false;
							}
							return false;
						}
					}
				}
			}

			return true;
		}

		/// <summary>
		/// The break counterpart of btn_AutoTrainClick; it does not arm is_SendBreak, and it
		/// refuses to start with a message when auto-buy is on and no type 1 entry exists.
		/// </summary>
		void btn_AutoBreakClick(PCustomDataType.PFightSpirit info, bool Break_isAutoBuy, uint count)
		{
			SysFightAwakeBreak BreakInfo = BaseDataMgr.instance.GetBreakInfo(info.fsId, info.lvl);
			SysItemVo itemvo = BaseDataMgr.instance.getGoodsVo(BreakInfo.cost[0]);
			PCustomDataType.PLimitGoods plg = Singleton<MallMode>.Instance.GetPLimitgoods(1, (uint)itemvo.id);

			// An empty bag runs checkAuto in break mode first, which may stop the start.
			if (Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)itemvo.id) <= 0)
                if (!checkAuto(itemvo, true))
                {
                    return;
                }

            if (B_isFull)
            {
                btn_StopBreak.SetActive(true);
                btn_AutoBreak.SetActive(false);
                isAutoBreak = true;
            }
            else
            {
                if (Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)itemvo.id) < count && !Break_isAutoBuy)
                {
                    Singleton<GoodsGuideToGetView>.Instance.OpenTheView((uint)itemvo.id, true);
                }
                else if (Break_isAutoBuy)
                {
                    // The null check comes before the dialog, so the message appears instead of a
                    // purchase prompt.
                    if (plg == null)
                    {
                        MessageManager.Show(LanguageManager.GetWord("FightAwakeView_1700"));
                        return;
                    }

                    Singleton<MallMode>.Instance.ShowAutoBuyViewAndClose((uint)itemvo.id, "fightawakeView" + itemvo.id, true, () =>
                    {
                        btn_StopBreak.SetActive(true);
                        btn_AutoBreak.SetActive(false);
                        isAutoBreak = true;
                    }, () =>
                    {
                        btn_StopBreak.SetActive(false);
                        btn_AutoBreak.SetActive(true);
                        isAutoBreak = false;
                    }, () =>
                    {
                        btn_StopBreak.SetActive(false);
                        btn_AutoBreak.SetActive(true);
                        isAutoBreak = false;
                    });
                }
            }
		}

		#endregion

		#region  初始化界面
		/// <summary>
		/// Chooses one of four right-side layouts from the record for NowID: maxed, not owned,
		/// training, or breaking; the last two then share the name, attribute and skill refresh at
		/// the end.
		/// </summary>
		public void InitPanel(SysFightAwakeVo info = null)
		{
            PCustomDataType.PFightSpirit fightInfo = Singleton<FightAwakeMode>.Instance.GetPFight(NowID);

			// Level 10 with 10 stars is the maxed state: only the Full section shows, its bar is
			// filled, and the method returns after drawing attributes and skills.
			if (fightInfo.lvl == 10 && fightInfo.star == 10)
			{
                TrainObj.SetActive(false);
                BreakObj.SetActive(false);
                FullObj.SetActive(true);
                NullObj.SetActive(false);
                F_sli.value = 1;

                F_sli_value.text = LanguageManager.GetWord("FightAwakeView_1800");
                Modelname.text = SetName(fightInfo.fsId, fightInfo.lvl);
                InitAttr(fightInfo);
                InitSkill(fightInfo.fsId, fightInfo.skills);
				return;
			}

			// Level 0 marks an entry that is not owned: the hav section shows one required unit of
			// the fixed item, and ShowInfomaction builds the preview.
			if (fightInfo.lvl == 0)
			{
				SetStars(0);
                NullObj.SetActive(true);
                FullObj.SetActive(false);
				S_item.setGoods(100100, 0);
				S_item.updateGoodsSprite(true);

                int goodsCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag(100100);
                // The label reads "bag/1" and turns red when the bag holds none.
                S_item.labelNumber.text = goodsCount + "/" + 1;
                S_item.labelNumber.color = goodsCount >= 1 ? ColorConst.WHITE_COLOR : ColorConst.RED_COLOR;
				S_sli.value = 1;
				S_sli_value.text = LanguageManager.GetWord("FightAwakeView_1900");
				ShowInfomaction(NowID);
				return;
			}

			// Below 10 stars the spirit trains; at 10 it breaks.
			if (fightInfo.star < 10)
			{
                NullObj.SetActive(false);
                FullObj.SetActive(false);
                btn_AutoTrain.isEnabled = true;
                btn_Train.isEnabled = true;
				CloseBreak();
				InitTrain(fightInfo);
			}
			else
			{
                NullObj.SetActive(false); ;
                FullObj.SetActive(false);
				CloseTrain();
				InitBreak(fightInfo);
			}
			// Runs for both the train and the break branch.
			Modelname.text = SetName(fightInfo.fsId, fightInfo.lvl);
			InitAttr(fightInfo);
			InitSkill(fightInfo.fsId, fightInfo.skills);
		}
		#endregion

		#region 子方法
		/// <summary>
		/// Prefixes the level to a localized word and the config name; e.g. level 3 yields "3"
		/// followed by that word and the name.
		/// </summary>
		string SetName(uint fsid, uint lvl)
		{
			SysFightAwakeVo info = BaseDataMgr.instance.GetDataById<SysFightAwakeVo>(fsid);
			return lvl + LanguageManager.GetWord("FightAwakeView_2000") + info.name;
		}

		/// <summary>
		/// Writes the current attribute lines, the gain at the next star and the power value for a
		/// record, using the break row for its fsId and level.
		/// </summary>
		void InitAttr(PCustomDataType.PFightSpirit info)
		{
			SysFightAwakeBreak TrainInfo = BaseDataMgr.instance.GetBreakInfo(info.fsId, info.lvl);
			// star_att is indexed by star, and each inner row is one attribute, with element 2
			// read as its value.
			uint[][] dd = TrainInfo.star_att[info.star];

			if (info.star < 10)
			{
                NGUITools.SetActive(lbl_NextTrain, true);
                string add = string.Empty;
                // Requires a star + 1 entry whenever star is below 10; at 10 the next-star label
                // is hidden instead.
                uint[][] ss = TrainInfo.star_att[info.star + 1];

				for (int i = 0; i < ss.Length; i++)
				{
                    // The values are uint, so the difference assumes the next star's value is not
                    // lower; e.g. 100 now and 130 next gives "+30".
                    uint p = ss[i][2] - dd[i][2];
                    string line = string.Format("+{0}\n", p);
                    add += line;
				}
                lbl_NextTrain.text = add;
			}
            else if (info.star==10)
            {
                NGUITools.SetActive(lbl_NextTrain, false);
            }
			string attstr = string.Empty;

            Dictionary<PropertyConst, int> ComputeDic = new Dictionary<PropertyConst, int>();
            // Power is computed from the current star's rows through FightAwakeMode's property
            // dictionary and GoodsConst.FightAwakePoint.
            ComputeDic = FightAwakeMode.GetFightSetPropertyDic(dd);

            attackPower.text = GoodsConst.FightAwakePoint(ComputeDic, false).ToString();



			foreach (uint[] datt in dd)
			{
				attstr = attstr + VoUtils.GetAttrStr2(datt) + "\n";
			}
			lbl_Train.text = attstr;
		}

		/// <summary>
		/// Builds the result text from localized pieces; times divided by 10 is a multiplier, e.g.
		/// times 20 shows 2 and times 15 shows 1.5.
		/// </summary>
		string SetMessage(byte types, byte times, uint add)
		{
			string message = string.Empty;

			if (types == 1)
			{
				// For type 1, a multiplier of exactly 1 gives the plain message; anything below 1
				// leaves the message empty.
				if (times / 10f == 1f)
				{
					message = LanguageManager.GetWord("FightAwakeView_2100") + add + LanguageManager.GetWord("FightAwakeView_2200");
				}
				else if (times / 10f > 1f)
				{
					message = LanguageManager.GetWord("FightAwakeView_2300") + times / 10f + LanguageManager.GetWord("FightAwakeView_2400") + add + LanguageManager.GetWord("FightAwakeView_2500");
				}
			}
			else if (types == 2)
			{
				// Type 2 tests times == 1 for the plain message rather than times / 10 == 1, so
				// times 10 shows the multiplier form only if above 1, and times 10 itself yields
				// an empty message.
				if (times == 1)
				{
					message = LanguageManager.GetWord("FightAwakeView_2600") + add + LanguageManager.GetWord("FightAwakeView_2700");
				}
				else if (times / 10f > 1f)
				{
					message = LanguageManager.GetWord("FightAwakeView_2800") + times / 10f + LanguageManager.GetWord("FightAwakeView_2900") + add + LanguageManager.GetWord("FightAwakeView_3000");
				}
			}

			return message;
		}
		//初始化skill
		void InitSkill(uint id, List<uint> skillList, bool isGray = false)
		{
			// Fills the skill slots: every slot is hidden, then the level 10 skills, minus all
			// level 1 skills except the last one, are laid out as slots, with owned ones shown in
			// color and the rest grayed with an unlock hint.
			foreach (GameObject go in skills)
			{
				go.SetActive(false);
			}

			// Level 1 and level 10 break rows bound the skill list for the player's job.
			SysFightAwakeBreak info = BaseDataMgr.instance.GetBreakInfo(id, 1);
            SysFightAwakeBreak info2 = BaseDataMgr.instance.GetBreakInfo(id, 10);

			uint[] skillids = info.getskill[MeVo.instance.job - 1];
			uint[] skillids2 = info2.getskill[MeVo.instance.job - 1];

			List<uint> newlist = new List<uint>();
			newlist.Clear();
			// Copying keeps the caller's list (such as a record's skills) unchanged by the
			// removals below.
			skillList = new List<uint>(skillList);

			// E.g. level 1 skills [a,b,c] and level 10 skills [a,b,c,d,e] leave newlist as [c,d,e]
			// once a and b are removed.
			newlist.AddRange(skillids2);

			//先把原始的skill1从list中移除
			for (int i = 0, len = info.getskill[MeVo.instance.job - 1].Length; i < len; i++)
			{
				// The last level 1 skill is kept, so it occupies the first slot.
				if (len - 1 != i)
				{
					if (skillList.Contains(skillids[i]))
					{
						skillList.Remove(skillids[i]);
					}

					if (newlist.Contains(skillids[i]))
					{
						newlist.Remove(skillids[i]);
					}
				}
			}

			// newlist must hold at most four ids, the number of slots.
			for (int i = 0; i < newlist.Count; i++)
			{
                skills[i].SetActive(true);

				// With owned skills [a,b,c,d] reduced to [c,d], slots 0 and 1 show c and d
				// unlocked, and slot 2 shows e grayed.
				if (skillList.Count > i)
				{
					// An owned skill that is not in newlist leaves its slot active with whatever
					// it showed before.
					if (newlist.Contains(skillList[i]))
					{
						SysSkillBaseVo skill = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(skillList[i]);

						UISprite talent = NGUITools.FindInChild<UISprite>(skills[i], "talent");
						UILabel openText = NGUITools.FindInChild<UILabel>(skills[i], "Open");
						NGUITools.SetActive(openText, false);
						talent.atlas = Singleton<AtlasManager>.Instance.GetAtlas("SkillIcon");
						talent.spriteName = skill.icon.ToString();

						talent.IsGray = false;

						Button btn = NGUITools.FindInChild<Button>(skills[i], "talent");

						btn.onClick = (GameObject o) =>
						{
							OnSkillClick(skill);
						};
					}
				}
				else
				{
					// Locked slots show the icon of newlist[i] grayed, and the click still opens
					// its description.
					SysSkillBaseVo skill = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(newlist[i]);

					UISprite talent = NGUITools.FindInChild<UISprite>(skills[i], "talent");
					UILabel openText = NGUITools.FindInChild<UILabel>(skills[i], "Open");
					NGUITools.SetActive(openText, true);

					// Slots 1 to 3 each get their own localized unlock text; slot 0 keeps its
					// existing text.
					if (i == 1)
                    {
                        openText.text = LanguageManager.GetWord("FightAwakeView_3100");
                    }
                    else if (i == 2)
                    {
                        openText.text = LanguageManager.GetWord("FightAwakeView_3200");
					}
					else if (i == 3)
					{
                        openText.text = LanguageManager.GetWord("FightAwakeView_3300");
					}

					talent.atlas = Singleton<AtlasManager>.Instance.GetAtlas("SkillIcon");
                    talent.spriteName = skill.icon.ToString();

					// A gray icon marks a skill not yet unlocked.
					talent.IsGray = true;

					Button btn = NGUITools.FindInChild<Button>(skills[i], "talent");

					btn.onClick = (GameObject o) =>
					{
						OnSkillClick(skill);
					};
				}

				
			}

			// Reposition lays out only the slots left active.
			Grid.Reposition();

		}

		/// <summary>
		/// Shows the skill tip and hides the model container while the tip is open; closeTips
		/// restores both.
		/// </summary>
		void OnSkillClick(SysSkillBaseVo info)
		{
			skillName.text = info.name;
			labSkillDesc.text = info.desc;
			modelContianer.SetActive(false);
			tips.SetActive(true);
		}

		/// <summary>
		/// Resets every star to the unlit sprite and then lights the first num; num must not exceed
		/// 10, e.g. num 3 lights stars 1 to 3.
		/// </summary>
		public void SetStars(int num)
		{
			if (num == 0)
			{
				foreach (UISprite star in stars)
				{
					star.spriteName = "star03"; ;
				}
			}
			else
			{
				foreach (UISprite star in stars)
				{
					star.spriteName = "star03"; ;
				}

				// For num 0 this loop does not run, so both branches give the same result.
				for (int i = 0; i < num; i++)
				{
					stars[i].spriteName = "star07";
				}
			}
		}

        /// <summary>
        /// Refreshes only the hint sprites of existing toggles, matching each toggle to its entry
        /// by the fsId name UpdateMenu gave it.
        /// </summary>
        void UpdateFightCanUpTips()
        {
            List<FightSpiritData> currentPage = CurPageData;
            for (int i = 0; i < PageNum; i++)
            {
                GameObject c = toggles[i];

                if (i < PageNum)
                {
                    for (int j = 0; j < currentPage.Count; j++)
                    {
                        // Names are compared as strings, so a toggle not yet named by UpdateMenu
                        // matches nothing.
                        if (c.name == currentPage[j].fsId.ToString())
                        {
                            FightSpiritData data = currentPage[j];
                            UISprite p = NGUITools.FindInChild<UISprite>(c, "Arrow");
                            NGUITools.SetActive(p, Singleton<FightAwakeMode>.Instance.CheckCanTrain(data) || Singleton<FightAwakeMode>.Instance.CheckCanBreak(data));
                            UISprite p2 = NGUITools.FindInChild<UISprite>(c, "hhhd");
                            NGUITools.SetActive(p2, Singleton<FightAwakeMode>.Instance.CheckCanActive(data));
                        }
                    }
                }
            }

        }

        void SetSlider(int now, int max)
        {

        }
        #endregion

        #region 获取最大训练值
        /// <summary>
        /// Returns the first value of the last lvup row; e.g. rows [[100],[250],[500]] give 500.
        /// </summary>
        int GetMaxBreakNum(SysFightAwakeBreak info)
        {
            int Maxlevel = info.lvup.Length;

            uint TrainInfo = 0;

            // lvup must not be empty, or the index becomes -1.
            TrainInfo = info.lvup[Maxlevel - 1][0];

            return (int)TrainInfo;
        }
        #endregion

		/// <summary>
		/// Undoes OnSkillClick by showing the model and hiding the tip.
		/// </summary>
		void closeTips(GameObject go)
        {
            modelContianer.SetActive(true);
            tips.SetActive(false);
        }

		#region  右 箭头
		/// <summary>
		/// Moves forward one page and rebuilds the menu; it does nothing on the last page.
		/// </summary>
		void onBtnRight(GameObject go = null)
		{
			if (curPage < totalPage)
			{
				curPage++;
				UpdateMenu();
			}
		}
		#endregion

        /// <summary>
        /// Shared by the train and break tabs: turning one on records it as curTab, shows the
        /// fight-awake content and sets the title, and turning it off hides that content.
        /// </summary>
        void OnStateChange(bool state)
        {
            if (state)
            {
                // curTab is what OnStateImpress switches back to when impress is locked.
                curTab = UIToggle.current;
                currentClickNavID = FIGHTAWAKE_TYPE.TRAIN;
                right.SetActive(true);
                right2.SetActive(false);
                fightAwake.SetActive(true);
                titleLabel.text = LanguageManager.GetWord("FightAwakeView_3400");
            }
            else
            {
                fightAwake.SetActive(false);
            }

        }
        /// <summary>
        /// Setting the nav ID before opening makes HandleAfterOpenView select the impress tab.
        /// </summary>
        public void OpenImpressView()
        {
            currentClickNavID = FIGHTAWAKE_TYPE.IMPRESS;
            base.OpenView();
        }
        /// <summary>
        /// The impress tab is opened only after OpenLevelLimitManager passes check 316; it stops
        /// both auto modes and hands the area over to MainImpressView.
        /// </summary>
        void OnStateImpress(bool state)
        {
            if (state)
            {
                // When locked, the previous tab is turned back on and nothing else changes.
                if(!OpenLevelLimitManager.CheckOpenState(316, true))
                {
                    curTab.value = true;
                    return;
                }
                isAutoTrain = false;
                isAutoBreak = false;
                curTab = UIToggle.current;
                currentClickNavID = FIGHTAWAKE_TYPE.IMPRESS;
                Singleton<MainImpressView>.Instance.openViewByType(MainImpressView.MainImpressType.NAV_IMPRESS);
                titleLabel.text = LanguageManager.GetWord("FightAwakeView_3500");
            }
            else
            {
                Singleton<MainImpressView>.Instance.CloseView();
            }
        }
		#region 更新状态
		/// <summary>
		/// Rebuilds the left menu from the current page and selects an entry; both auto modes are
		/// stopped first.
		/// </summary>
		void UpdateMenu()
		{
			isAutoTrain = false;
			isAutoBreak = false;

			// GetRange returns a new list, so sorting this page leaves the order of mData
			// unchanged.
			List<FightSpiritData> currentPage = CurPageData;
			// The page is shown with state 1 first and then by ascending fsId, which differs from
			// mData's own order.
			currentPage.Sort((FightSpiritData x, FightSpiritData y) =>
			{
				return sortData(x, y);
			});

			// Stays true until some entry is selected; otherwise the first entry is selected after
			// the loop.
			bool selectedFlag = true;
			for (int i = 0; i < PageNum; i++)
			{
				GameObject c = toggles[i];

				if (i < currentPage.Count)
				{
					FightSpiritData data = currentPage[i];
					c.SetActive(true);

					SysFightAwakeVo info = data.sysFightAwake;

					// The toggle's name becomes the fsId so UpdateFightCanUpTips can find it
					// later.
					c.name = currentPage[i].fsId.ToString();

					UILabel name = NGUITools.FindInChild<UILabel>(c, "name");

					name.text = info.name;
					name.color = data.hav ? ColorConst.BLUEItem_COLOR : ColorConst.Color1_color;

					UISprite icon = NGUITools.FindInChild<UISprite>(c, "head/icon");
					
					icon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("MonsterHeadAtlas");

					icon.spriteName = data.sysFightAwake.icon.ToString();

					UISprite p = NGUITools.FindInChild<UISprite>(c, "Arrow");
					NGUITools.SetActive(p, Singleton<FightAwakeMode>.Instance.CheckCanTrain(data) || Singleton<FightAwakeMode>.Instance.CheckCanBreak(data));

					UISprite p2 = NGUITools.FindInChild<UISprite>(c, "hhhd");
					NGUITools.SetActive(p2, Singleton<FightAwakeMode>.Instance.CheckCanActive(data));

					UIToggle tg = c.GetComponent<UIToggle>();
					// Any state change stops the auto modes, but only the toggle that is
					// UIToggle.current and turned on applies its entry.
					tg.onStateChange = (bool state) =>
					{
						isAutoBreak = false;
						isAutoTrain = false;
						if (state && UIToggle.current == tg)
						{
							OnSlectFightAwakeChange(data);
							UpdateTalent(data);
							Singleton<FightAwakeMode>.Instance.isSliderClear = true;                          
						}
					};

					// With no current selection this matches every entry, so each is set on in
					// turn; otherwise only the entry with the same fsId is.
					if (curFightSpiritData == null || data.fsId == curFightSpiritData.fsId)
					{
						// An NGUI toggle that is already on raises no state change when set to
						// true again, so the selection is applied directly here.
						if (tg.value)
						{
							OnSlectFightAwakeChange(data);
						}

						tg.value = true;
						selectedFlag = false;
					}
				}
				else
				{
					c.SetActive(false);
				}
			}

			// E.g. when the previous selection is no longer on this page, the first entry is shown
			// instead.
			if (selectedFlag && currentPage.Count > 0)
			{
				toggles[0].GetComponent<UIToggle>().value = true;
				OnSlectFightAwakeChange(currentPage[0]);
			}

			FightVoGrid.Reposition();
		}

		/// <summary>
		/// Orders entries with state 1 before the rest and then by ascending fsId; bool.CompareTo
		/// places true after false, so y is compared to x to put state 1 first.
		/// </summary>
		private int sortData(FightSpiritData x, FightSpiritData y)
		{
			int sortWeight = (y.state == 1).CompareTo(x.state == 1);
			if (sortWeight == 0)
			{
				sortWeight = x.fsId.CompareTo(y.fsId);
			}
			return sortWeight;
		}

		//选择武魂切换
		private void OnSlectFightAwakeChange(FightSpiritData data)
		{
			// Applies a newly chosen entry; if an auto mode is running, the call only stops it and
			// returns without switching.
			if (isAutoBreak || isAutoTrain)
			{
				isAutoTrain = false;
				isAutoBreak = false;
				return;
			}

			// A null entry is ignored.
			if (data == null)
				return;

			// The change button is relabeled and disabled for the entry whose state is 1, matching
			// the check in OnChange.
			btn_change.label.text = data.state == 1 ? LanguageManager.GetWord("FightAwakeView_3600") : LanguageManager.GetWord("FightAwakeView_3700");
			btn_change.isEnabled = data.state != 1;

			//滚轮切换的时候重新赋值ID
			curFightSpiritData = data;

			// The none and have sections switch on whether the player owns the entry.
			none.SetActive(!data.hav);
			have.SetActive(data.hav);

			UpdateTalent(data);

			// The model is built by DisplayCreater and handed to CreateMode, which replaces any
			// previous one.
			DisplayCreater.CreateFightSpiritObj(data.sysFightAwake, CreateMode);
		}

		/// <summary>
		/// Entry shown on the right; UpdateMenu and setPageInfo compare entries against it by
		/// reference.
		/// </summary>
		FightSpiritData curFightSpiritData;

		/// <summary>
		/// Along with the base cleanup, destroys the current model object and disposes its display.
		/// </summary>
		public override void Destroy()
		{
			base.Destroy();
			if (curMode != null)
			{
				UnityEngine.Object.Destroy(curMode);
			}
			if (roleMode != null)
			{
				roleMode.Dispose();
				roleMode = null;
			}
		}

		GameObject curMode;
		RoleDisplay roleMode;
		/// <summary>
		/// Receives a built model: the previous one is released first, then the new object is
		/// placed in the container or discarded if the panel is closed.
		/// </summary>
		void CreateMode (GameObject go, RoleDisplay rm)
		{
			SysFightAwakeVo data = BaseDataMgr.instance.GetDataById<SysFightAwakeVo>(NowID);

			// The old display is disposed and the old object destroyed before the fields are
			// replaced.
			if (roleMode != null)
			{
				roleMode.Dispose();
			}
			if (curMode != null)
			{
				UnityEngine.Object.Destroy(curMode);
			}

			// If the panel has closed by the time the model comes back, the new object is
			// destroyed and nothing is kept.
			if (!IsOpened)
			{
				UnityEngine.Object.Destroy(go);
				return;
			}

			roleMode = rm;
			curMode = go;

			go.transform.parent = modelContianer.transform;
			go.transform.localPosition = Vector3.zero;
			// Scale comes from model_radio2 in the config for NowID, and the model is turned 150
			// degrees around the up axis.
			go.transform.localScale = Vector3.one * data.model_radio2;
			go.transform.localRotation = Quaternion.AngleAxis(150, Vector3.up);

			if (go.GetComponent<Collider>() != null)
			{
				go.GetComponent<Collider>().enabled = false;
			}

			// The model goes on the Mode layer with its collider off, and the spin target is set
			// so dragging rotates it.
			NGUITools.SetLayer(go, LayerMask.NameToLayer("Mode"));
			spin.target = go.transform;
		}

		//更新选中武魂的信息
		private void UpdateTalent(FightSpiritData data)
		{
			// NowID is set first because UpdateItemCount and InitPanel both read it, and
			// UpdateItemCount runs before InitPanel so the cost flags match this entry.
			NowID = data.fsId;
			UpdateItemCount();
			InitPanel();

		}
		#endregion

			

        #region 事件
        /// <summary>
        /// The same DataUpdated handler listens to three models; CancelUpdateHandler must remove
        /// exactly these three.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<FightAwakeMode>.Instance.dataUpdated += DataUpdated;
            Singleton<RoleMode>.Instance.dataUpdated += DataUpdated;
            Singleton<GoodsMode>.Instance.dataUpdated += DataUpdated;
        }

        /// <summary>
        /// Mirrors RegisterUpdateHandler one for one.
        /// </summary>
        public override void CancelUpdateHandler()
        {
            Singleton<FightAwakeMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<RoleMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<GoodsMode>.Instance.dataUpdated -= DataUpdated;
        }

        /// <summary>
        /// Merges the player's records and the config rows into mData, sorts it, rebuilds the menu,
        /// recomputes paging and runs a pending callback once.
        /// </summary>
        public void UpdateList(List<PCustomDataType.PFightSpirit> plist)
        {
            // A null list skips only the record merge; config rows are still merged.
            if (plist != null)
            {
                foreach (PCustomDataType.PFightSpirit pm in plist)
                {
                    FightSpiritData mm = mData.Find((FightSpiritData mu) =>
                    {
                        return mu.fsId == pm.fsId;
                    });

                    // Entries are reused by fsId, so the objects held in curFightSpiritData keep
                    // their identity across updates.
                    if (mm == null)
                    {
                        mm = new FightSpiritData();
                        mData.Add(mm);
                    }

                    mm.hav = true;
                    mm.fsId = pm.fsId;
                    mm.state = pm.state;
                    mm.UpdateSkill(pm.skills);
                }
            }

          

            // Config rows flagged by GameConfig.IsDisplayClose for FightSprit are skipped, so they
            // get no new entry and no config link.
            foreach (SysFightAwakeVo sm in smList)
            {
                if (GameConfig.IsDisplayClose(sm.id, DisplayCloseType.FightSprit))
                {
                    continue;
                }
                FightSpiritData mm = mData.Find((FightSpiritData mu) =>
                {
                    return mu.fsId == sm.id;
                });

                if (mm == null)
                {
                    mm = new FightSpiritData();

                    mData.Add(mm);
                    
                    
                    mm.fsId = sm.id;
                }
                mm.sysFightAwake = sm;
            }

            // mData order is owned first, then descending fsId.
            mData.Sort(CompareFightSpiritData);

            // UpdateMenu runs before setPageInfo, so it pages with the earlier curPage and
            // totalPage values.
            UpdateMenu();

            //刷新最大页数
            setPageInfo();

            // The callback runs once and is then cleared.
            if (updateCallback != null)
            {
                updateCallback();
                updateCallback = null;
            }

        }

        /// <summary>
        /// Goods and fortune updates refresh the hint sprites and cost counts; FightAwakeMode codes
        /// 1, 4 and 5 rebuild the list, the train view and the break view respectively.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            if (sender == Singleton<GoodsMode>.Instance && code == Singleton<GoodsMode>.Instance.UPDATE_GOODS)
            {
                UpdateFightCanUpTips();
                UpdateItemCount();
            }
            else if (sender == Singleton<RoleMode>.Instance && code == Singleton<RoleMode>.Instance.UPDATE_FORTUNE)
            {
                UpdateFightCanUpTips();
                UpdateItemCount();
            }

            // This check is separate from the two above, so a FightAwakeMode event is handled here
            // even after those branches.
            if (sender == Singleton<FightAwakeMode>.Instance)
            {
                // The record is fetched for NowID before the switch and is used by codes 4 and 5.
                PCustomDataType.PFightSpirit info = Singleton<FightAwakeMode>.Instance.GetPFight(NowID);
                switch (code)
                {
                    case 1:
                        UpdateList(Singleton<FightAwakeMode>.Instance.InfoList);
                        UpdateItemCount();
                        break;
                    case 4:
                        UpdateFightCanUpTips();
                        InitTrain(info);
                        UpdateItemCount();
                        break;
                    case 5:
                        UpdateFightCanUpTips();
                        InitBreak(info);
                        UpdateItemCount();
                        break;
                    
                }

            }
        }

        /// <summary>
        /// Shows the cost item for the next step with a "bag/need" label, colors it, and sets
        /// T_isFull or B_isFull, which the click handlers read.
        /// </summary>
        void UpdateItemCount()
        {
            PCustomDataType.PFightSpirit info = Singleton<FightAwakeMode>.Instance.GetPFight(NowID);

            // Below 10 stars the train cost applies; at 10 the break cost for fsId and lvl
            // applies.
            if (info.star != 10)
            {
                SysFightAwakeStar TrainInfo = BaseDataMgr.instance.GetTrainInfo(info.star, info.lvl);

                if (TrainInfo != null)
                {
                    if (TrainInfo.cost != null)
                    {
                        // A cost id of 0 leaves the label and T_isFull as they were.
                        if (TrainInfo.cost[0] != 0)
                        {
                            T_item.setGoods(TrainInfo.cost[0], 0);
                            T_item.updateGoodsSprite(true);
                            int goodsCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag(TrainInfo.cost[0]);
                            T_num.text = goodsCount + "/" + TrainInfo.cost[1];

                            // E.g. needing 5 with 7 in the bag shows "7/5" in white and sets
                            // T_isFull.
                            if (goodsCount >= TrainInfo.cost[1])
                            {
                                T_num.color = UnityEngine.Color.white;
                                T_isFull = true;

                            }
                            else
                            {
                                T_num.color = UnityEngine.Color.red;
                                T_isFull = false;
                            }
                        }

                        // Without auto-buy, running short stops the auto train loop.
                        if (!Singleton<FightAwakeMode>.Instance.isAutoBuyTrain && !T_isFull)
                        {
                            isAutoTrain = false;
                        }
                    }
                }
            }
            else
            {
                // Unlike the train branch, this one does not check the row or its cost for null.
                SysFightAwakeBreak BreakInfo = BaseDataMgr.instance.GetBreakInfo(info.fsId, info.lvl);
                if (BreakInfo.cost[0] != 0)
                {
                    B_Item.setGoods(BreakInfo.cost[0], 0);
                    B_Item.updateGoodsSprite(true);
                    int goodsCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag(BreakInfo.cost[0]);
                    B_num.text = goodsCount + "/" + BreakInfo.cost[1];

                    if (goodsCount >= BreakInfo.cost[1])
                    {
                        B_num.color = UnityEngine.Color.white;
                        B_isFull = true;
                    }
                    else
                    {
                        B_num.color = UnityEngine.Color.red;
                        B_isFull = false;
                    }

                    if (!Singleton<FightAwakeMode>.Instance.isAutoBuyBreak && !B_isFull)
                    {
                        isAutoBreak = false;
                    }
                }
            }
        }


        /// <summary>
        /// Handles a list passed as the event parameter; for code 1 a parameter that is not the
        /// expected list type becomes null, and UpdateList then merges config rows only.
        /// </summary>
        void UpdatedDataWithParam(object sender, int code, object param)
        {
            if (code == 1)
            {
                // as yields null rather than throwing when the type does not match.
                List<PCustomDataType.PFightSpirit> plist = param as List<PCustomDataType.PFightSpirit>;
                UpdateList(plist);
            }


        }
        #endregion

        #region 数据
        /// <summary>
        /// All entries: the player's records plus config rows, one per fsId, kept in the order set
        /// by CompareFightSpiritData.
        /// </summary>
        List<FightSpiritData> mData = new List<FightSpiritData>();

        #region 比较
        /// <summary>
        /// Owned entries come first; md2 is compared to md1 because true sorts after false.
        /// </summary>
        int CompareFightSpiritData(FightSpiritData md1, FightSpiritData md2)
        {
            //根据当前层级排序
            int result = md2.hav.CompareTo(md1.hav);
            // Ownership alone decides when it differs.
            if (result != 0)
            {
                return result;
            }

            // Ties are broken by descending fsId, e.g. 7 before 3.
            result = md2.fsId.CompareTo(md1.fsId);

            return result;
        }

        #endregion
        #region 分页
        //计算分页最大页数和当前页数
        void setPageInfo()
        {
            //计算当前最大页数
            if (mData.Count > 0)
            {
                // E.g. 10 entries with 8 per page give 2 pages.
                totalPage = (int)Math.Ceiling(mData.Count / (double)PageNum);
            }
            else
            {
                totalPage = 0;
            }
             // The page is reset to 1 and then moved to the page holding the current selection, if
             // any.
             curPage = 1;

            //根据选择项 计算当前页数
            if (curFightSpiritData != null)
            {
                // Index 9 with 8 per page gives 9 / 8 + 1 = page 2.
                for (int i = 0; i < mData.Count; i++)
                {
                    if (mData[i] == curFightSpiritData)
                    {
                        curPage = i / PageNum + 1;
                    }
                }
            }
        }
        #endregion
        #endregion
    }
}
