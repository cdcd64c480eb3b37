/*
 * Holds seven-day investment state (the purchase time, a bought flag, an open-day value and a list
 * of day/type pairs) and derives a single IsShowHHHD flag from it. UpdateInfo loads the whole
 * state at once, while UpdateBuyInvest and UpdateGetReward each apply one change. Each of these
 * three methods calls the base DataUpdate with its own code and then calls UpdateHHHD to recompute
 * the flag. GetDay and UpdateHHHD both count days from BuyTime to the server timestamp, with the
 * purchase day as day 1. Every member first checks its static DelegateBridge; if one is set, the
 * call goes to the bridge instead of the C# body.
 */
namespace Com.Game.Module.SeventDayInvest
{
    using com.game.module.test;
    using com.game.utils;
    using PCustomDataType;
    using System.Collections.Generic;
    using XLua;

    public class SeventDayInvestMode : BaseMode<SeventDayInvestMode>
    {
        /// <summary>
        /// These are the codes passed to DataUpdate: UpdateInfo sends 1, UpdateBuyInvest sends 2
        /// and UpdateGetReward sends 3.
        /// </summary>
        public readonly int UPDATE_INFO = 1;
        public readonly int UPDATE_GET = 2;
        public readonly int UPDATE_GET_REWARD = 3;
        private uint _buyTime;
        private bool _isShowHHHD;
        /// <summary>
        /// Each entry pairs a day number in key with a type in val, and UpdateHHHD looks for types
        /// 1 and 2 on days 1 to 7. UpdateInfo replaces this reference with the caller's own list.
        /// </summary>
        public List<PKeyValue> SeventInvestList = new List<PKeyValue>();
        private bool _buyInverst;
        private uint _openDay;
        /// <summary>
        /// When one of these static bridges is non-null, the member it is named after passes its
        /// arguments to the bridge and returns the bridge's result, and its own body does not run.
        /// </summary>
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_get_BuyInverst;
        private static DelegateBridge __Hotfix0_set_BuyInverst;
        private static DelegateBridge __Hotfix0_get_BuyTime;
        private static DelegateBridge __Hotfix0_set_BuyTime;
        private static DelegateBridge __Hotfix0_get_OpenDay;
        private static DelegateBridge __Hotfix0_set_OpenDay;
        private static DelegateBridge __Hotfix0_get_IsShowHHHD;
        private static DelegateBridge __Hotfix0_set_IsShowHHHD;
        private static DelegateBridge __Hotfix0_UpdateBuyInvest;
        private static DelegateBridge __Hotfix0_UpdateInfo;
        private static DelegateBridge __Hotfix0_UpdateGetReward;
        private static DelegateBridge __Hotfix0_GetDay;
        private static DelegateBridge __Hotfix0_UpdateHHHD;

        public SeventDayInvestMode()
        {
            DelegateBridge bridge = _c__Hotfix0_ctor;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp13(this);
            }
        }

        /// <summary>
        /// Returns the current 1-based day counted from BuyTime, using the same formula as planDay
        /// in UpdateHHHD. Unlike UpdateHHHD, it does not first check whether BuyTime is 0.
        /// </summary>
        public int GetDay()
        {
            DelegateBridge bridge = __Hotfix0_GetDay;
            if (bridge != null)
            {
                return bridge.__Gen_Delegate_Imp60(this);
            }
            int spanDays3 = TimeUtil.GetSpanDays3(com.game.module.SystemData.ServerTime.Instance.Timestamp, (int) this.BuyTime);
            return (spanDays3 + 1);
        }

        public void UpdateBuyInvest()
        {
            DelegateBridge bridge = __Hotfix0_UpdateBuyInvest;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp13(this);
            }
            else
            {
                // Only the flag changes here. BuyTime keeps its earlier value, so the following
                // UpdateHHHD still counts from it and leaves IsShowHHHD false while BuyTime is 0.
                this._buyInverst = true;
                base.DataUpdate(this.UPDATE_GET);
                this.UpdateHHHD();
            }
        }

        public void UpdateGetReward(int day, int type)
        {
            DelegateBridge bridge = __Hotfix0_UpdateGetReward;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp181(this, day, type);
            }
            else
            {
                // A pair is added only when that exact day and type is not already present, so
                // repeated calls leave a single entry. DataUpdate and UpdateHHHD still run when
                // the pair is a duplicate.
                PKeyValue val = this.SeventInvestList.Find(delegate (PKeyValue o) {
                    return ((o.key == day) && (o.val == type));
                });
                if (val == null)
                {
                    PKeyValue item = new PKeyValue();
                    item.key = (uint) day;
                    item.val = (uint) type;
                    this.SeventInvestList.Add(item);
                }
                base.DataUpdate(this.UPDATE_GET_REWARD);
                this.UpdateHHHD();
            }
        }

        /// <summary>
        /// IsShowHHHD ends up true when some day from 1 up to min(planDay, 7) lacks type 1, or
        /// lacks type 2 while vip is at least 6.
        /// </summary>
        public void UpdateHHHD()
        {
            DelegateBridge bridge = __Hotfix0_UpdateHHHD;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp13(this);
            }
            else
            {
                int planDay = 0;
                if (this.BuyTime != 0)
                {
                    // Plan day is 1-based: on the purchase day GetSpanDays3 gives 0, so planDay is 1
                    // and only day 1 is checked; one day later planDay is 2.
                    planDay = TimeUtil.GetSpanDays3(com.game.module.SystemData.ServerTime.Instance.Timestamp, (int) this.BuyTime) + 1;
                    // The flag starts false and becomes true only at the first reached day that is
                    // still missing a required pair. The loop stops at that day.
                    this.IsShowHHHD = false;
                    // Only days 1 through 7 are scanned, so once planDay passes 7 the later days add
                    // nothing and the result depends only on the first seven.
                    for (int i = 1; i < 8; i++)
                    {
                        int curday = i;
                        if (planDay >= curday)
                        {
                            // A day that already has both type 1 and type 2 needs nothing more.
                            if ((this.SeventInvestList.Find(delegate (PKeyValue o) {
                                return ((o.key == curday) && (o.val == 1));
                            }) != null) && (this.SeventInvestList.Find(delegate (PKeyValue o) {
                                return ((o.key == curday) && (o.val == 2));
                            }) != null))
                            {
                                continue;
                            }
                            // A missing type 2 counts only when MeVo.instance.vip is at least 6.
                            // For example, with planDay 2, day 1 holding type 1 only and day 2
                            // holding both types, vip 5 gives false, while vip 6 gives true at day
                            // 1.
                            if ((this.SeventInvestList.Find(delegate (PKeyValue o) {
                                return ((o.key == curday) && (o.val == 2));
                            }) == null) && (com.game.vo.MeVo.instance.vip >= 6))
                            {
                                this.IsShowHHHD = true;
                                break;
                            }
                            // A missing type 1 sets the flag at any vip level.
                            if (this.SeventInvestList.Find(delegate (PKeyValue o) {
                                return ((o.key == curday) && (o.val == 1));
                            }) == null)
                            {
                                this.IsShowHHHD = true;
                                break;
                            }
                        }
                    }
                }
                else
                {
                    // With no purchase time there are no days to scan.
                    this.IsShowHHHD = false;
                }
            }
        }

        public void UpdateInfo(List<PKeyValue> List, uint time, uint openday)
        {
            DelegateBridge bridge = __Hotfix0_UpdateInfo;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp807(this, List, time, openday);
            }
            else
            {
                // _buyTime is written directly, which bypasses the BuyTime setter and its bridge.
                // BuyInverst is set to time != 0, so a time of 0 leaves the state unbought.
                this.SeventInvestList = List;
                this._buyTime = time;
                this._buyInverst = this._buyTime != 0;
                this.OpenDay = openday;
                // IsShowHHHD is recomputed only after this DataUpdate call.
                base.DataUpdate(this.UPDATE_INFO);
                this.UpdateHHHD();
            }
        }

        /// <summary>
        /// Outside the class this is read-only. It becomes true after UpdateBuyInvest, or after
        /// UpdateInfo with a nonzero time.
        /// </summary>
        public bool BuyInverst
        {
            get
            {
                DelegateBridge bridge = __Hotfix0_get_BuyInverst;
                if (bridge != null)
                {
                    return bridge.__Gen_Delegate_Imp38(this);
                }
                return this._buyInverst;
            }
            private set
            {
                DelegateBridge bridge = __Hotfix0_set_BuyInverst;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp46(this, value);
                }
                else
                {
                    this._buyInverst = value;
                }
            }
        }

        /// <summary>
        /// This is compared against ServerTime.Instance.Timestamp for day counting, and UpdateHHHD
        /// treats 0 as no purchase.
        /// </summary>
        public uint BuyTime
        {
            get
            {
                DelegateBridge bridge = __Hotfix0_get_BuyTime;
                if (bridge != null)
                {
                    return bridge.__Gen_Delegate_Imp59(this);
                }
                return this._buyTime;
            }
            private set
            {
                DelegateBridge bridge = __Hotfix0_set_BuyTime;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp106(this, value);
                }
                else
                {
                    this._buyTime = value;
                }
            }
        }

        /// <summary>
        /// Holds the openday value last passed to UpdateInfo, which stores it through this private
        /// setter.
        /// </summary>
        public uint OpenDay
        {
            get
            {
                DelegateBridge bridge = __Hotfix0_get_OpenDay;
                if (bridge != null)
                {
                    return bridge.__Gen_Delegate_Imp59(this);
                }
                return this._openDay;
            }
            private set
            {
                DelegateBridge bridge = __Hotfix0_set_OpenDay;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp106(this, value);
                }
                else
                {
                    this._openDay = value;
                }
            }
        }

        /// <summary>
        /// Unlike the other properties, this one has a public setter. UpdateHHHD writes through it,
        /// so a bridge on the setter receives every recomputed value.
        /// </summary>
        public bool IsShowHHHD
        {
            get
            {
                DelegateBridge bridge = __Hotfix0_get_IsShowHHHD;
                if (bridge != null)
                {
                    return bridge.__Gen_Delegate_Imp38(this);
                }
                return this._isShowHHHD;
            }
            set
            {
                DelegateBridge bridge = __Hotfix0_set_IsShowHHHD;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp46(this, value);
                }
                else
                {
                    this._isShowHHHD = value;
                }
            }
        }
    }
}
