/*
 * Holds the client-side state of the duel activity and passes server messages on to listeners as
 * DataUpdateWithParam codes. Each incoming message is stored and then broadcast under one of the
 * UPDATE_* codes, which views such as the rank view filter on. UpdateTime turns a
 * remaining-seconds count into an absolute endTime, and isStart and ShowIcon compare that against
 * the real-time clock. Auto fight carries across scenes: a battle result sets AutoMatchNext, and a
 * later OnEnterCity tops up hp and mp with items and then applies for the next match.
 */
using com.game.vo;
using System.Collections.Generic;
using UnityEngine;
using com.game.module.Experience;
using com.game.data;
using com.game.manager;
using com.game.module.test;

namespace com.game.module.BraveDuel{
	class BraveDuelMode : BaseMode<BraveDuelMode> {
		/// <summary>
		/// Codes passed as the code argument of DataUpdateWithParam; listeners compare against
		/// these to pick the update they handle.
		/// </summary>
		public const byte UPDATE_INFO = 1;
		public const byte UPDATE_TIME = 2;
		public const byte UPDATE_MATCH_OK = 3;
		public const byte UPDATE_RANK = 4;
		public Proto.BraveDuelInfoMsg_111_2 braveDuelInfo;
		public float endTime;
		public bool isStart {
			get {
				// endTime starts at 0, so this stays false until UpdateTime has run.
				return endTime > Time.realtimeSinceStartup;
			}
		}
		public bool ShowIcon{
			get{
				// The id 276 used here is the same one used for the activity config lookup and the
				// activity button below.
				return isStart && OpenLevelLimitManager.CheckOpenState(276, false);
			}
		}
		private string _enemyName;
		public string EnemyName {
			get {
				return _enemyName;
			}
			private set {
				_enemyName = value;
			}
		}

		/// <summary>
		/// Never reset in this class, so the hint view is opened at most once for the life of this
		/// mode instance.
		/// </summary>
		private bool HasOpen = false;
		
		public void OnInfo(Proto.BraveDuelInfoMsg_111_2 msg) {
			braveDuelInfo = msg;
			DataUpdateWithParam(UPDATE_INFO, msg);
			
		}

		public void UpdateTime(ushort time) {
			// Example: time 300 at realtime 1000 gives endTime 1300; time 0 gives endTime equal to
			// now, so isStart and ShowIcon become false.
			endTime = Time.realtimeSinceStartup + time;
			if (ShowIcon)
			{
				SysDailyActivityVo sysData = BaseDataMgr.instance.GetDataById<SysDailyActivityVo>(276);
				if (!Singleton<ExperienceMode>.Instance.isFirstSignInShow)
				{
					Singleton<ExperienceMode>.Instance.SetActivityShow(sysData);
				}
				else
				{
					if (!Singleton<ActivityOpenHintView>.Instance.IsOpened && !HasOpen)
					{
						Singleton<ActivityOpenHintView>.Instance.OpenTheView(sysData);
						HasOpen = true;
					}
				}
				
				
			}
			// Both calls run even when ShowIcon is false, so the activity button is hidden again
			// once the activity ends.
			Singleton<ExperienceMode>.Instance.DataUpdateWithParam(1, new ExperienceActBtnUpdateEvent(276, ShowIcon));
			Singleton<ExperienceMode>.Instance.UpdateActBtn(276, ShowIcon);
			DataUpdateWithParam(UPDATE_TIME, endTime);
		}
		public void UpdateMathOk(Proto.BraveDuelMatchResultMsg_111_6 msg) {
			// The random name is written into msg itself, so UPDATE_MATCH_OK listeners and later
			// UpdateRobot calls see the same name.
			if (string.IsNullOrEmpty(msg.name)) msg.name = Singleton<login.rolecreate.RoleRandomNameMode>.Instance.getRandomName(1, 0);
			EnemyName = msg.name;
			DataUpdateWithParam(UPDATE_MATCH_OK, msg);
		}
		
		/// <summary>
		/// Replaced wholesale by each rank message, not merged.
		/// </summary>
		public List<PCustomDataType.PBraveDuelRank> rankList = new List<PCustomDataType.PBraveDuelRank>();
		public void UpdateRank(Proto.BraveDuelRankMsg_111_3 msg) {
			rankList = msg.list;
			DataUpdateWithParam(UPDATE_RANK, rankList);
		}
		public void UpdateResult(Proto.BraveDuelBattleResultMsg_111_8 msg) {
			Singleton<BraveDuelResultView>.Instance.OpenView(msg);
			// Only sets a flag; the next match is started by OnEnterCity.
			if (AutoFight) AutoMatchNext = true;
		}

		public bool AutoFight;
		public bool AutoMatchNext;

		public void OnEnterCity(){
			if (AutoMatchNext)
			{
				// Acts only if BraveDuelView is open after the 2 second delay; otherwise
				// AutoMatchNext stays true and the next OnEnterCity tries again.
				vp_Timer.In(2, () => {
					if (Singleton<BraveDuelView>.Instance.IsOpened) {
						// Example: a duel hp of 500 against a max Hp of 1000 gives 0.5, which is
						// below 0.6, so item 1 is used.
						if ((float)braveDuelInfo.hp / MeVo.instance.Hp < 0.6f) {
							UseItem(1, true);
						}
						if ((float)braveDuelInfo.mp / MeVo.instance.Mp < 0.2f) {
							UseItem(4, true);
						}
						Singleton<BraveDuelControl>.Instance.ApplyMatch(true);
						AutoMatchNext = false;
					}
				});
			}
		}

		/// <summary>
		/// With check set, costs are indexed by how many times the item has been used (kv.val, or 0
		/// if it is absent). Example: used twice means honor[2] and diam[2] apply. Once val reaches
		/// honor.Length, or if score or diamonds fall short, the method returns silently. With
		/// check false, CallUse is sent without these checks.
		/// </summary>
		public void UseItem(byte id,bool check){
			if (check) {
				SysBraveDuelItemVo sys = BaseDataMgr.instance.GetDataById<SysBraveDuelItemVo> (id);
				PCustomDataType.PKeyValue kv = braveDuelInfo.goodsList.Find (k =>k.key == id);
				uint val = 0;
				if (kv != null) {
					if (kv.val >= sys.honor.Length)  return;
					val = kv.val;
				}
				if (braveDuelInfo.score < sys.honor [val]) return;
				if (MeVo.instance.diamond + MeVo.instance.bindingDiamond < sys.diam [val]) return;
			}
			Singleton<BraveDuelControl>.Instance.CallUse(id);
		}

		public void UpdateRobot(List<PCustomDataType.PRobot> list){
			// Only the first robot gets a name, and the matched enemy name is preferred over a
			// random one.
			if (list.Count > 0 && string.IsNullOrEmpty(list[0].name)) {
				list[0].name = EnemyName == null ? Singleton<login.rolecreate.RoleRandomNameMode>.Instance.getRandomName(1, 0) : EnemyName;
			}
			Singleton<PlayerRobotMgr>.Instance.SetRobot(list, SetRobotAi);
		}

		private void SetRobotAi(com.elrinia.bases.display.character.PlayerDisplay enemyDisplay){
			if (enemyDisplay != null) {
				com.game.MapParser.Instance.NeedSyn = false;
				enemyDisplay.Controller.AiController.SetAi (true);
				// Puts the robot in the opposite camp: a player camp of 1 gives 2, and any other
				// value gives 1.
				enemyDisplay.GetMeVoByType<PlayerVo>().fightCamp = byte.Parse((MeVo.instance.fightCamp == 1 ? 2 : 1) + "");
			}
		}
	}
}
