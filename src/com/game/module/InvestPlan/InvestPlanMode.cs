/*
 * Keeps the client-side state for investment plans, pay activities, pay rank lists and Haoli super
 * gifts. Update methods either replace or patch their list. Most of them then recompute a red-dot
 * flag and call DataUpdate with an UPDATE_* code so that open views refresh. CheckTips recomputes
 * _Tips and CheckHaoliTips recomputes _HaoliTips; _MouthCardTips changes only when
 * CheckMouthCardTips is called. Investment entries are grouped through their SysInvestmentVo
 * config group, so plan queries go through getListPlanById. HaoliInfo and ActivitiesData must be
 * loaded by UpdateHaoliList and SetPayActivityInfo before the methods that index them run.
 */
#pragma warning disable 0108
namespace com.game.module.InvestPlan{
	using System.Collections.Generic;
	using PBufferReader=com.game.Public.Message.PBufferReader;
	using PBufferWriter=com.game.Public.Message.PBufferWriter;
	using IBufferWriter=com.game.Public.Message.IBufferWriter;
	using com.game.module.test;
	using com.elrinia.bases.display;
	using com.game.vo;
	using com.game.manager;
	using com.game.module.effect;
	using com.game.sound;
	using com.game.utils;
	using com.game.data;
	using com.game;
	using com.game.module.fight.arpg;
	using com.game.module.map;
	using com.game.module.DailyGoal;
	using System;
	using UnityEngine;

	internal class InvestPlanMode:BaseMode<InvestPlanMode>{
		/// <summary>
		/// Daily goal ids scanned by CheckMouthCardTips and MountCardAllGet. Each id is cast to
		/// byte before lookup, so values must stay within 0–255.
		/// </summary>
		public List<uint> DailyGoalIdList = new List<uint>(){17u, 18u};
		[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
		private System.Collections.Generic.List<PCustomDataType.PPayActivityInfo> dzu;

		[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
		private System.Collections.Generic.List<PCustomDataType.PPayRankActivity> dzv;

		/// <summary>
		/// The UPDATE_* codes are passed to DataUpdate so listeners can tell which section changed.
		/// </summary>
		public readonly int UPDATE_INVEST_INFO = 1;

		public readonly int UPDATE_ACTIVITIES_REWARD = 3;

		public static byte BUY_TYPE_DIAMAND = 1;

		/// <summary>
		/// Defaults to 0. UpdateHaoliReward compares a gift's type only against BUY_TYPE_DIAMAND.
		/// </summary>
		public static byte BUY_TYPE_PAY;

		public readonly int UPDATE_HAOLI_BUY = 5;

		public readonly int UPDATE_HAOLI_REWARD = 6;

		public readonly int UPDATE_PAYTOPLIST = 7;

		/// <summary>
		/// Defaults to 0. A gift entry whose state equals STATE_CAN_REWARD raises the Haoli red
		/// dot.
		/// </summary>
		public static byte STATE_CAN_BUY;

		public static byte STATE_CAN_REWARD = 1;

		public List<ushort> isfirstOpenTouZiItem;

		public List<ushort> isfirstOpenMainPlanItem;
		[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
		private System.Collections.Generic.List<PCustomDataType.PSuperGift> dzw;

		[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
		private uint dzx;

		[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
		private byte dzy;

		[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
		private uint dzz;

		[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
		private uint eaa;

		[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
		private byte eab;
		/// <summary>
		/// IsRewardMode为false是购买动作，为true则为领取动作
		/// </summary>
		public bool IsRewardMode;

		/// <summary>
		/// True when any pay activity entry has state 1. Only CheckTips recomputes it.
		/// </summary>
		private bool _Tips;
		/// <summary>
		/// 是否第一次开启理财计划
		/// </summary>
		public bool isFirstOpen = true;

		public bool isFirstOpenNew = true;

		public bool isFirstOpenHaoli = true;

		private bool _MouthCardTips;

		private bool _HaoliTips;

		/// <summary>
		/// Investment entries merged by UpdateInvestInfo. State 1 marks a claimable entry for the
		/// red dot, and state 2 is what the all-got checks count as done.
		/// </summary>
		public List<PCustomDataType.PInvestment> investItems;

		/// <summary>
		/// Cost is 2, because it follows Recharge = 1.
		/// </summary>
		public enum TopPayType{
			Recharge=1,Cost,
		}

		public InvestPlanMode():base(){
			this.isfirstOpenTouZiItem = new List<ushort>();
			this.isfirstOpenMainPlanItem = new List<ushort>();
			investItems = new List<PCustomDataType.PInvestment>();
		}
		/// <summary>
		/// 理财信息
		/// </summary>
		/// <value>The activities data.</value>
		public System.Collections.Generic.List<PCustomDataType.PPayActivityInfo> ActivitiesData{
			get{ return this.dzu; }
			private set{ this.dzu=value; }
		}

		public System.Collections.Generic.List<PCustomDataType.PPayRankActivity> ListPayRank{
			get{ return this.dzv; }
			private set{ this.dzv=value; }
		}
		/// <summary>
		/// 好礼
		/// </summary>
		/// <value>The haoli info.</value>
		public System.Collections.Generic.List<PCustomDataType.PSuperGift> HaoliInfo{
			get{ return this.dzw; }
			private set{ this.dzw=value; }
		}
		/// <summary>
		/// 最近理财奖励id
		/// </summary>
		/// <value>The reward identifier.</value>
		public uint RewardId{
			get{ return this.dzx; }
			private set{ this.dzx=value; }
		}
		/// <summary>
		/// 最近理财奖励index
		/// </summary>
		/// <value>The index of the reward.</value>
		public byte RewardIndex{
			get{ return this.dzy; }
			private set{ this.dzy=value; }
		}
		/// <summary>
		/// 最近好礼类型
		/// </summary>
		/// <value>The type of the reward haoli.</value>
		public uint RewardHaoliType{
			get{ return this.dzz; }
			private set{ this.dzz=value; }
		}
		/// <summary>
		/// 最近好礼id
		/// </summary>
		/// <value>The reward haoli identifier.</value>
		public uint RewardHaoliId{
			get{ return this.eaa; }
			private set{ this.eaa=value; }
		}
		/// <summary>
		/// 最近好礼奖励index
		/// </summary>
		/// <value>The index of the reward haoli.</value>
		public byte RewardHaoliIndex{
			get{ return this.eab; }
			private set{ this.eab=value; }
		}

		public override bool ShowTips {
			get {
				// Combines the activity red dot with the month card flag.
				return _Tips || _MouthCardTips;
			}
		}

		public bool ShowTipsNew{
			get{
				//全领完，则没有红点
				return HasInvestPlanReward ();
			}
		}

		public bool ShowTipsHaoli{
			get{ return _HaoliTips; }
		}

		public bool HaoLiOpen(){
			return HaoliInfo != null && HaoliInfo.Count > 0;
		}

		/// <summary>
		/// True when the list is empty or every entry has state 2. The loop stops at the first
		/// other state: states [2,2,1] give false, states [2,2] give true.
		/// </summary>
		public bool InvestAllGet{
			get{ 
				bool isF=false;

				if(investItems.Count<=0){
					return true;
				}else{
					foreach(PCustomDataType.PInvestment ivt in investItems){
						if(ivt.state!=2){
							isF = false;
							break;
						}else{
							isF=true;
						}
					}
					return isF;
				}
			}
		}

		/// <summary>
		/// A config entry with vip_limit 99 shows only while at least one held investment shares
		/// its group. Every other entry always shows.
		/// </summary>
		public bool IsShow(SysInvestmentVo vo){
			if(vo.vip_limit==99){
				var list = InvestPlanMode.Instance.getListPlanById ((uint)vo.id);
				if (list != null && list.Count > 0) {
					return true;
				} else {
					return false;
				}
			}else{
				return true;
			}
		}

		/// <summary>
		/// True only when no pay activities are loaded (null or empty) and InvestAllGet holds. Any
		/// loaded activity makes this false, whatever its entry states are.
		/// </summary>
		public bool AllGet{
			get{ 
				bool isF=true;
				if(ActivitiesData!=null&&ActivitiesData.Count>0){
					isF = false;
				}

				return isF&&InvestAllGet;
			}
		}

		/// <summary>
		/// CheckTips runs before the merge and recomputes only the activity flag. Items that
		/// Contains already finds are skipped, so existing entries are not replaced by the incoming
		/// ones.
		/// </summary>
		public void UpdateInvestInfo(bool isUpdate,List<PCustomDataType.PInvestment> items){
			if(isUpdate){
				CheckTips ();
			}
			foreach(PCustomDataType.PInvestment ivt in items){
				if(!investItems.Contains(ivt)){
					investItems.Add (ivt);
				}
			}
			this.DataUpdate (UPDATE_INVEST_INFO);
		}

		/// <summary>
		/// Marks every entry with this id as state 2, so it counts as collected in InvestAllGet and
		/// HastPlanRewardGetAll.
		/// </summary>
		public void UpdateInvestInfoByBuy(ushort id){
			for(int i=0;i<investItems.Count;i++){
				if(investItems[i].id==id){
					investItems[i].state = 2;
				}
			}
			this.DataUpdate (UPDATE_INVEST_INFO);
		}

		public void SetPayActivityInfo(List<PCustomDataType.PPayActivityInfo> activitiesData)
		{
			// Replaces the whole list and recomputes _Tips, but raises no DataUpdate.
			ActivitiesData = activitiesData;
			this.CheckTips ();
		}

		public void UpdateHaoliList(List<PCustomDataType.PSuperGift> info){
			HaoliInfo = info;
			// Sorts each gift's entries ascending by index through SortGift, so views list them in
			// index order.
			for(int i=0;i<HaoliInfo.Count;i++){
				HaoliInfo [i].data.Sort (SortGift);
			}
			CheckHaoliTips ();
		}

		public void UpdatePayTopList(List<PCustomDataType.PPayRankActivity> list){
			ListPayRank = list;
			this.DataUpdate (UPDATE_PAYTOPLIST);
		}

		/// <summary>
		/// Purchase path. It finds the gift by id, records its type and id, then overwrites the
		/// count and state of the matching index with the values passed in. If the id is not found,
		/// the Reward* fields keep their earlier values.
		/// </summary>
		public void UpdateHaoliInfo(uint id,byte index,byte count,byte state){
			for(int i=0;i<HaoliInfo.Count;i++){
				if(HaoliInfo[i].id==id){
					RewardHaoliType = HaoliInfo[i].type;
					RewardHaoliId = HaoliInfo[i].id;
					for(int j=0;j<HaoliInfo[i].data.Count;j++){
						if(HaoliInfo[i].data[j].index==index){
							RewardHaoliIndex = index;
							HaoliInfo [i].data [j].count = count;
							HaoliInfo [i].data [j].state = state;
							break;
						}
					}
					break;
				}
			}
			IsRewardMode = false;
			CheckHaoliTips ();
			this.DataUpdate (UPDATE_HAOLI_REWARD);
		}
		/// <summary>
		/// 好礼打折信息
		/// </summary>
		/// <param name="list">List.</param>
		public void UpdateHaoliLimit(List<PCustomDataType.PSuperGiftLimit> list){
			// Applies discount limits one at a time. An entry whose id or index is not present in
			// HaoliInfo is ignored.
			for (int i = 0; i < list.Count; i++) {
				UpdateHaoliLimitOne (list [i]);	
			}
		}

		private void UpdateHaoliLimitOne(PCustomDataType.PSuperGiftLimit limit){
			for(int i=0;i<HaoliInfo.Count;i++){
				if(HaoliInfo[i].id==limit.id){
					for(int j=0;j<HaoliInfo[i].data.Count;j++){
						if(HaoliInfo[i].data[j].index==limit.index){
							HaoliInfo [i].data [j].limit = limit.limit;
							HaoliInfo [i].data [j].vip = limit.vip;
							break;
						}
					}
					break;
				}
			}
		}

		/// <summary>
		/// Claim path. It resets the entry to STATE_CAN_BUY, and for diamond-type gifts it raises
		/// count by one up to limit: with limit 3, count 2 becomes 3, and count 3 stays 3.
		/// </summary>
		public void UpdateHaoliReward(uint id,byte index){
			for(int i=0;i<HaoliInfo.Count;i++){
				if(HaoliInfo[i].id==id){
					RewardHaoliType = HaoliInfo[i].type;
					RewardHaoliId = HaoliInfo[i].id;
					for(int j=0;j<HaoliInfo[i].data.Count;j++){
						if(HaoliInfo[i].data[j].index==index){
							RewardHaoliIndex = index;
							HaoliInfo [i].data [j].state = STATE_CAN_BUY;
							if(RewardHaoliType==BUY_TYPE_DIAMAND){
								HaoliInfo [i].data [j].count = (byte)Math.Min (HaoliInfo [i].data [j].limit, HaoliInfo [i].data [j].count + 1);
							}
							break;
						}
					}
					break;
				}
			}
			IsRewardMode = true;
			CheckHaoliTips ();
			this.DataUpdate (UPDATE_HAOLI_REWARD);
		}

		/// <summary>
		/// Orders entries ascending by index. Equal indexes return 0, and List.Sort is unstable, so
		/// tied entries may swap places.
		/// </summary>
		public int SortGift(PCustomDataType.PSuperGiftData x,PCustomDataType.PSuperGiftData y){
			if(x.index<y.index){
				return -1;
			}else if(x.index>y.index){
				return 1;
			}else{
				return 0;
			}
		}

		/// <summary>
		/// Patches the loaded activities in place and skips unknown activity ids and indexes. It
		/// returns early if SetPayActivityInfo has not loaded data yet.
		/// </summary>
		public void UpdatePayActivityInfo(List<PCustomDataType.PPayActivityUpdate> info){
			if(ActivitiesData==null){
				return;
			}
			foreach(var item in info){
				var activity = ActivitiesData.Find (a => a.id == item.id);
				if(activity!=null){
					activity.value = item.value;
					foreach(var item_index in item.state){
						var data = activity.data.Find (d => d.index == item_index.index);
						if(data==null){
							continue;
						}
						// The two repeatable single-recharge types also copy a times counter.
						// Every other type copies only the state.
						ActivitiesView.ActivitiesType type = (ActivitiesView.ActivitiesType)activity.type;
						switch (type) {
						case ActivitiesView.ActivitiesType.DanBiChongZhiChongFu:
						case ActivitiesView.ActivitiesType.MeiRiDanBiChongZhiChongFu:
							data.times = item_index.times;
							data.state = item_index.state;
							break;
						default:
							data.state = item_index.state;
							break;
						}
					}
				}
			}
			this.CheckTips ();
		}

		/// <summary>
		/// 领取理财奖励
		/// </summary>
		/// <param name="id">Identifier.</param>
		/// <param name="index">Index.</param>
		public void GetPayActivityReward(uint id,byte index){
			// Stores the id and index before the lookup so the UPDATE_ACTIVITIES_REWARD listener
			// can read them. Setting state 2 removes the entry from the _Tips count.
			RewardId = id;
			RewardIndex = index;
			var activity = ActivitiesData.Find(d=>d.id==RewardId);
			if(activity!=null){
				var data = activity.data.Find(d=>d.index==RewardIndex);
				if(data!=null){
					data.state = 2;
				}
			}
			this.CheckTips ();
			this.DataUpdate (UPDATE_ACTIVITIES_REWARD);
		}
		/// <summary>
		/// Checks the tips.
		/// </summary>
		private void CheckTips(){
			_Tips = false;
			if(ActivitiesData != null){
				foreach(var item in ActivitiesData){
					foreach(var d in item.data){
						if(d.state==1){
							_Tips = true;
							break;
						}
					}
					if(_Tips == true){
						break;
					}
				}
			}
		}

		/// <summary>
		/// Looks only at held investments in the same config group as the given id.
		/// </summary>
		public bool HasInvestPlanReward(uint id){
			var list = getListPlanById (id);
			if (list != null && list.Count > 0) {
				for (int i = 0; i < list.Count; i++) {
					if (list [i].state == 1) {
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Scans all held investments regardless of group. ShowTipsNew uses this overload.
		/// </summary>
		public bool HasInvestPlanReward(){
			if (investItems  != null && investItems.Count > 0) {
				for (int i = 0; i < investItems.Count; i++) {
					if (investItems [i].state == 1) {
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Returns true if the activity with this id has any entry in state 1.
		/// </summary>
		public bool CheckActivityTips(uint id){
			if (ActivitiesData != null) {
				foreach (var item in ActivitiesData) {
					if (item.id == id) {
						foreach (var d in item.data) {
							if (d.state == 1) {
								return true;
							}
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Returns true if the gift with this id has any entry in STATE_CAN_REWARD.
		/// </summary>
		public bool CheckHaoliTips(uint id){
			if(HaoliInfo != null){
				foreach(var item in HaoliInfo){
					if(item.id==id){
						foreach(var d in item.data){
							if(d.state==STATE_CAN_REWARD){
								//有可领取的奖励，红点显示
								return true;
							}
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Same early exit as CheckTips, applied to all gifts.
		/// </summary>
		private void CheckHaoliTips(){
			_HaoliTips = false;
			if(HaoliInfo != null){
				foreach(var item in HaoliInfo){
					foreach(var d in item.data){
						if(d.state==STATE_CAN_REWARD){
							_HaoliTips = true;
							break;
						}
					}
					if(_HaoliTips == true){
						break;
					}
				}
			}
		}

		/// <summary>
		/// In TW_CHECK mode the goal with id 18 is skipped. Any remaining goal in state 1 sets the
		/// flag, and the scan does not stop early.
		/// </summary>
		public void CheckMouthCardTips(){
			_MouthCardTips = false;
			foreach(uint id in DailyGoalIdList){
				if(GameConfig.FuncMode==FUNCTION_MODE.TW_CHECK && id==18){
					continue;
				}
				var goal = Singleton<DailyGoalMode>.Instance.GetPDailyGoal((byte)id);
				if(goal!=null && goal.state==1){
					_MouthCardTips = true;
				}
			}
		}

		public bool IsShowIcon{
			get{
				// Hidden in TW_CHECK mode or while the open-level check for 44 fails. Otherwise
				// the icon shows while anything is unclaimed or Haoli gifts exist.
				return GameConfig.FuncMode != FUNCTION_MODE.TW_CHECK && OpenLevelLimitManager.CheckOpenState (44, false)&&(!this.AllGet||this.HaoLiOpen());
			}
		}

		/// <summary>
		/// Goals that are missing or in state 2 count as done, and any other state returns false.
		/// An empty id list returns true.
		/// </summary>
		private bool MountCardAllGet(){
			foreach(uint id in DailyGoalIdList){
				var goal = Singleton<DailyGoalMode>.Instance.GetPDailyGoal((byte)id);
				if(goal==null || goal.state==2){
					continue;
				}else{
					return false;
				}
			}
			return true;
		}
		/// <summary>
		/// Looks up the config for planId, then collects every held investment whose config has the
		/// same group. For example, if planId is in group 3 and the held items map to groups 3, 1
		/// and 3, the first and third items are returned. A new list is returned on each call.
		/// </summary>
		public List<PCustomDataType.PInvestment> getListPlanById(uint planId){
			var basePlanVo = BaseDataMgr.instance.GetDataById<SysInvestmentVo>(planId);
			var list = new List<PCustomDataType.PInvestment> ();
			if (investItems.Count > 0) {

				for (int i = 0; i < investItems.Count; i++) {
					var investVo = BaseDataMgr.instance.GetDataById<SysInvestmentVo>((uint)investItems[i].id);
					if (basePlanVo.group == investVo.group) {
						list.Add (investItems [i]);
					}
				}
			}

			return list;
		}
		/// <summary>
		/// True only when the group has at least one entry and every entry is in state 2. An empty
		/// group returns false.
		/// </summary>
		public bool HastPlanRewardGetAll(uint id){
			bool isF=false;
			var list = getListPlanById (id);
			if (list != null && list.Count>0) {
				for (int i = 0; i < list.Count; i++) {
					if(list[i].state==2){
						isF = true;
					}else{
						return false;
					}
				}
			}
			return isF;
		}
		/// <summary>
		/// Applies only to group 3 configs whose parsed need starts with 3; everything else returns
		/// false. Each entry must have n greater than reqs[1], or n equal to reqs[1] with a state
		/// other than 1. With reqs [3,5], entries (n 5, state 2) and (n 6, state 0) give true, and
		/// an entry with n 4 gives false.
		/// </summary>
		public bool HastPlanRewardIsOverdue(uint id){
			var basePlanVo = BaseDataMgr.instance.GetDataById<SysInvestmentVo>(id);
			var reqs = StringUtils.GetArrayStringToInt (basePlanVo.need);
			bool isF = false;
			if (basePlanVo.group == 3&&reqs[0]==3) {
				var list = getListPlanById (id);
				if (list != null && list.Count > 0) {
					for (int i = 0; i < list.Count; i++) {
						if ((list [i].n == reqs [1] && list [i].state != 1)||list[i].n>reqs[1]) {
							isF = true;
						} else {
							return false;
						}
					}
				}
			} else {
				return false;
			}

			return isF;
		}
	}
}
