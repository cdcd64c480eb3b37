/*
 * Keeps the client-side state of fight spirits (the owned list, their ids, the entry picked for
 * training and the anger value) and answers whether a spirit can be activated, trained or broken
 * with the goods now in the bag. Incoming updates go through UpdateFightSpiritList, UpdateWork and
 * UpdateSpiritAnger, which store the data and then raise DataUpdate events with the UPDATE_ codes
 * so listeners can refresh. SetRedTips joins the train/break check over fightSpiritlist with the
 * activation check over the config table to set two red-tip flags. Static helpers turn config
 * attribute rows into property values, dividing percent-type values by 100.
 */
using Proto;
using System.Collections.Generic;
using System.Linq;
using com.game.data;
using com.game.manager;
using com.game.module.battle;
using com.game.module.FightAwake;
using com.game.module.Task;
using com.game.module.Team;
using com.game.module.WildBoss;
using com.game.module.main;
using com.game.module.test;
using com.game.utils;
using com.game.Public.Message;
using UnityEngine;
using com.elrinia.bases.display.character;
using com.game.vo;
using com.game;
using PCustomDataType;
using Com.Game.Module.Role;
using Assets.Scripts.com.game.consts;

namespace com.game.module.FightAwake
{
    class FightAwakeMode : BaseMode<FightAwakeMode>
    {
        public const byte UPDATE_FIGHT_SPIRIT_LIST = 1;
        public const byte UPDATE_SPIRIT_ANGER = 2;
        public const byte UPDATE_WORK = 3;
        public const byte UPDATE_TRAIN_INFO = 4;
        public const byte UPDATE_BREAK_INFO = 5;
        public static int CHECK_FIGHT_AWAKE_RED_POIINT = 10;
        public static int CHECK_RED_TIPS_FIGHT_AWAKE = 11;

        /// <summary>
        /// Stays null until the first UpdateFightSpiritList call; InfoList is a separate list set
        /// through getList and read by the Check methods and GetPFight.
        /// </summary>
        public List<PFightSpirit> fightSpiritlist;
        public List<PFightSpirit> InfoList;
        /// <summary>
        /// Ids are only ever added here; ShowCanActive and CheckCanActive treat any id in this list
        /// as already activated.
        /// </summary>
        public List<uint> FightIdList = new List<uint>();
        /// <summary>
        /// Written by GetPFight each time it is called.
        /// </summary>
        public PFightSpirit TrainInfo;
        public bool isAutoBuyTrain;
        public bool isAutoBuyBreak;
        public bool isSliderClear;
        public bool isFightSpiritWork = true;
        public bool isShowFighrAwake;
        public bool isShowFightAwakeActive;
		public bool isReayChange;

		/// <summary>
		/// Passed inverted to ReLoad in UpdateWork, so a reload during a map change runs with
		/// false.
		/// </summary>
		public bool IsChangingMap = false;

        public void SetRedTips()
        {
            // While the feature is closed, both flags are cleared and no event is raised.
            if (!OpenLevelLimitManager.CheckOpenState(234))
            {
                isShowFighrAwake = false;
                isShowFightAwakeActive = false;
                return;
            }
            var showHhhd = ShowHhhd;
            var showCanActive = ShowCanActive();
            // The bag bubble is only switched on when neither tip was showing before and at least
            // one now shows, not on every refresh.
            if (!isShowFighrAwake && !isShowFightAwakeActive)
            {
                if (showHhhd || showCanActive)
                {
                    Singleton<GoodsMode>.Instance.ShowBubbleEffect = true;
                }
            }
            isShowFighrAwake = showHhhd;
            isShowFightAwakeActive = showCanActive;
            DataUpdate(CHECK_RED_TIPS_FIGHT_AWAKE);
        }

        public bool ShowHhhd
        {
            get
            {
                return ShowGo();
            }
        }

        bool ShowCanActive()
        {
            var list = BaseDataMgr.instance.GetDataListByType<SysFightAwakeVo>();
            foreach (var vo in list)
            {
                // Configs with an empty combine are skipped; combine[0] is the goods id and
                // combine[1] the needed count, e.g. a need of 5 with 5 in the bag makes this true.
                if (vo.combine.Length == 0) continue;
                if (FightIdList.Contains(vo.id)) continue;
                if (vo.combine[1] <= Singleton<GoodsMode>.Instance.getGoodsCountInBag(vo.combine[0]))
                {
                    return true;
                }
            }
            return false;
        }

        bool ShowGo()
        {
            if (fightSpiritlist == null)
            {
                return false;
            }
            foreach (var item in fightSpiritlist)
            {
                // Spirits with lvl 10 are skipped; below star 10 the train cost keyed by star and
                // lvl is checked, at exactly star 10 the break cost keyed by fsId and lvl.
                if (item.lvl != 10)
                {
                    if (item.star < 10)
                    {
                        var info = BaseDataMgr.instance.GetTrainInfo(item.star, item.lvl);
                        if (info.cost[1] <= Singleton<GoodsMode>.Instance.getGoodsCountInBag(info.cost[0]))
                        {
                            return true;
                        }
                    }
                    else if (item.star == 10)
                    {
                        SysFightAwakeBreak info = BaseDataMgr.instance.GetBreakInfo(item.fsId, item.lvl);
                        if (info.cost[1] <= Singleton<GoodsMode>.Instance.getGoodsCountInBag(info.cost[0]))
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Looks up data.fsId in InfoList; only a star-10 spirit with a break config whose cost
        /// holds both goods id and count, and enough goods in the bag, returns true.
        /// </summary>
        public bool CheckCanBreak(FightSpiritData data)
        {
            if (InfoList != null)
            {
                foreach (var item in InfoList)
                {
                    if (data.fsId == item.fsId)
                    {
                        if (item.star != 10)
                        {
                            return false;
                        }
                        SysFightAwakeBreak Info = BaseDataMgr.instance.GetBreakInfo(item.fsId, item.lvl);
                        if (Info == null)
                        {
                            return false;
                        }
                        if (Info.cost.Length <= 1)
                        {
                            return false;
                        }

                        if (Singleton<GoodsMode>.Instance.getGoodsCountInBag(Info.cost[0]) >= Info.cost[1])
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Returns false whenever InfoList is null, even though the check itself reads only
        /// FightIdList, the config and the bag.
        /// </summary>
        public bool CheckCanActive(FightSpiritData data)
        {
            if (InfoList != null)
            {
                if (FightIdList.Contains(data.fsId))
                {
                    return false;
                }
                var info = BaseDataMgr.instance.GetDataById<SysFightAwakeVo>(data.fsId);
                if (info == null || info.combine == null || info.combine.Length <= 1)
                {
                    return false;
                }
                if (info.combine[1] <= Singleton<GoodsMode>.Instance.getGoodsCountInBag(info.combine[0]))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Mirror of CheckCanBreak: a star-10 spirit can no longer train, and the train cost is
        /// keyed by star and lvl instead of fsId.
        /// </summary>
        public bool CheckCanTrain(FightSpiritData data)
        {
            if (InfoList != null)
            {
                foreach (var item in InfoList)
                {
                    if (data.fsId == item.fsId)
                    {
                        if (item.star == 10)
                        {
                            return false;
                        }
                        var info = BaseDataMgr.instance.GetTrainInfo(item.star, item.lvl);
                        if (info == null)
                        {
                            return false;
                        }
                        if (info.cost.Length <= 1)
                        {
                            return false;
                        }
                        if (info != null && Singleton<GoodsMode>.Instance.getGoodsCountInBag(info.cost[0]) >= info.cost[1])
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }
        public void getList(List<PFightSpirit> list)
        {
            InfoList = list;
        }

        public void UpdateTrainInfo()
        {
            DataUpdate(UPDATE_TRAIN_INFO);
        }

        public void UpdateBreakInfo()
        {
            DataUpdate(UPDATE_BREAK_INFO);
        }

        /// <summary>
        /// The first call takes the list as it is and fills FightIdList from it. Later
        /// calls replace entries by fsId, so each spirit is held only once.
        /// </summary>
        public void UpdateFightSpiritList(List<PFightSpirit> list)
        {
            // The first list is kept by reference, so later calls edit that same list object.
            if (fightSpiritlist == null)
            {
                fightSpiritlist = list;
                foreach (var fSpirit in list)
                {
                    if (!FightIdList.Contains(fSpirit.fsId))
                    {
                        FightIdList.Add(fSpirit.fsId);
                    }
                }
            }
            else
            {
                foreach (var fSpirit in list)
                {
                    // Removing then adding moves each updated spirit to the end of the list.
                    fightSpiritlist.RemoveAll(fs => { return fs.fsId == fSpirit.fsId; });
                    fightSpiritlist.Add(fSpirit);
                    if (!FightIdList.Contains(fSpirit.fsId))
                    {
                        FightIdList.Add(fSpirit.fsId);
                    }
                }
            }
            // Flags are refreshed before the list event, so listeners of UPDATE_FIGHT_SPIRIT_LIST
            // see the new red-tip state.
            SetRedTips();
			DataUpdate( UPDATE_FIGHT_SPIRIT_LIST );
        }

        public void UpdateWork(FightSpiritWorkMsg_108_3 msg)
        {
            // The role is looked up among displayed players by its id string; for the own role
            // MeVo is used when no display exists.
            PlayerDisplay player = AppMap.Instance.GetPlayer(msg.roleId.ToString());
            PlayerVo vo = null;

			if (player != null)
				vo = player.GetMeVoByType<PlayerVo>();
			else if ( msg.roleId == MeVo.instance.Id )
				vo = MeVo.instance;

            if (vo != null)
            {
                // Nothing to clear and nothing to set, so no reload and no event.
                if (vo.FightSpirit == null && msg.work.Count == 0)
                {
                    return;
                }
				// The model-load callback is attached once, and only for the own role.
				if ( msg.roleId == MeVo.instance.Id && vo.ModelLoadCallBack == null )
					vo.ModelLoadCallBack = new System.Action<com.elrinia.bases.display.BaseDisplay>( ChangeMeBodyCallback );

                // Only the first working spirit is used; an empty work list removes it.
                vo.FightSpirit = msg.work.Count == 0 ? null : msg.work[0];
				isReayChange = false;
				if ( player != null ) {
					// Scale is reset before ReLoad so the new model does not inherit a changed
					// scale.
					if ( player.GoBase != null )
						player.GoBase.transform.localScale = Vector3.one;
					player.ReLoad( !IsChangingMap );
				}
            }
            // Raised even when no player data was found for the role.
            DataUpdateWithParam(UPDATE_WORK, msg.roleId);
        }

        /// <summary>
        /// Runs after the own model loads: restores half-auto AI and the skill view, then resumes
        /// at most one of team following, the wild boss list or automatic task finding, in that
        /// order.
        /// </summary>
        void ChangeMeBodyCallback( com.elrinia.bases.display.BaseDisplay player )
        {
            AppMap.Instance.me.Controller.AiController.SetHalfAi(Singleton<BattleMode>.Instance.IsHalfAutoSystem);
            Singleton<MainView>.Instance.skillView.MeChangeBody(MeVo.instance.ChangedBody);
            if (MeVo.instance.TeamFollowState)
            {
                Singleton<TeamControl>.Instance.ContinueFollow();
            }
            else if (MapParser.Instance.IsWildBossCopy && Singleton<WildBossMode>.Instance.m_FlyID > 0)
            {
                Singleton<MainWildBoss>.Instance.UpdateList();
            }
            else if (MapParser.Instance.IsCommonMap() && !Singleton<BattleMode>.Instance.IsHalfAutoSystem)
            {
                Singleton<TaskModel>.Instance.AutoFindTask();
            }
        }

        float t;

		float dar;

        public float SpiritAnger
        {
            get
            {
                return dar;
            }
            set
            {
                dar = value;
            }
        }

		internal void UpdateSpiritAnger( uint spiritAnger )
		{
			// The uint anger is stored as a float and sent with the event.
			SpiritAnger = spiritAnger;
			DataUpdateWithParam( UPDATE_SPIRIT_ANGER, SpiritAnger );
		}

		/// <summary>
		/// Each row is read as [property type, value type, value]; a repeated property type makes
		/// Dictionary.Add throw.
		/// </summary>
		public static Dictionary<PropertyConst, int> GetFightSetPropertyDic(uint[][] attr)
		{
			Dictionary<PropertyConst, int> valueDic = new Dictionary<PropertyConst, int>();

            foreach(var item in attr)
            {
                PropertyConst type = (PropertyConst)item[0];
                valueDic.Add(type, GetAttrValue(item[0], item[1], item[2]));
            }

			return valueDic;
		}

		public static int GetAttrValue(uint propertyType, uint type, uint value)
		{
			int lastValue = 0;

			// Percent-type properties are always treated as percent, whatever value type the row
			// gives.
			if (IsPercent((PropertyConst)propertyType))
				type = (uint)AttributeValueType.ValueType_Percent;

			// A value type outside the three cases leaves the result at 0.
			switch (type)
			{
				case (uint)AttributeValueType.ValueType_Fixed:
                    lastValue = (int)value;
					break;
				case (uint)AttributeValueType.ValueType_TenPercent:
                    // Divides by 100 before the percent step, e.g. 2500 becomes 25, then 0.25,
                    // which the int cast turns into 0.
                    lastValue = (int)GetAttrPercent(value / 100);
					break;
				case (uint)AttributeValueType.ValueType_Percent:
                    // E.g. 1550 becomes 15.5 in GetAttrPercent and is truncated to 15 here.
                    lastValue = (int)GetAttrPercent(value);
					break;
			}
			return lastValue;
		}

		static bool IsPercent( PropertyConst type )
		{
			if ( type == PropertyConst.hit || type == PropertyConst.crit || type == PropertyConst.dodge ||
				type == PropertyConst.flex || type == PropertyConst.hurt_re_p || type == PropertyConst.hurt_re_m ||
				type == PropertyConst.ratio_fire_wall || type == PropertyConst.ratio_ice_frost ||
				type == PropertyConst.ratio_thunder )

				return true;
			return false;
		}

		public static float GetAttrPercent(ulong value)
		{
			// Zero yields 0; every other value is divided by 100 whichever branch below is taken.
			if (value <= 0)
			{
				return 0;
			}
			else if (value < 1)
			{
				return 0;
			}
			var result = (float)value / 100;
			if (result % 100 == 0)
			{
				return result;
			}
			if (value % 10 == 0)
			{
				return result;
			}
			return result;
		}

        /// <summary>
        /// Returns the last entry in InfoList with a matching id, or a new empty PFightSpirit when
        /// none matches, and stores the result in TrainInfo.
        /// </summary>
        public PFightSpirit GetPFight(uint id)
        {
            PFightSpirit val = new PFightSpirit();
            foreach (var item in InfoList)
            {
                if (item.fsId == id)
                {
                    val = item;
                }
            }
            TrainInfo = val;
            return val;
        }
    }

}
