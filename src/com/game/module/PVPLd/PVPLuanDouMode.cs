/*
 * Holds the client state of the PVP battle activity: paged rank rows, the player's own info, the
 * live battle record, the title and the activity end time. PVPLuanDouControl fills these fields
 * and raises the update codes declared here. The helpers turn the end time into a countdown and
 * turn a score into a fill fraction for a stepped progress bar.
 */
namespace com.game.module.PVPLd
{
    using com.game.module.Experience;
    using com.game.module.SystemData;
    using com.game.module.test;
    using com.game.vo;
    using PCustomDataType;
    using Proto;
    using System;
    using System.Collections.Generic;

    public class PVPLuanDouMode : BaseMode<PVPLuanDouMode>
    {
        public const int UPDATE_RANK_LIST = 0x3e8;
        public const int UPDATE_SELF_INFO = 0x3ea;
        public const int UPDATE_BATTLE_INFO = 0x3eb;
        public const int UPDATE_TITLE = 0x3ec;
        public const int LUANDOU_EXIT = 0x3ed;
        public List<PPvpLdRank> rankList;
        public int RankPageMax;
        public int RankCurrPage;
        public PvpLdRealRecordMsg_59_5 battleInfo;
        public PvpLdSelfInfoMsg_59_3 selfInfo;
        public int MyTitle;
        public DateTime ActOverDate;
        /// <summary>
        /// Fixed fraction of the bar reached at each step boundary. Because GetSBBarRate indexes
        /// this array with the steps array, at most seven steps can be used.
        /// </summary>
        private float[] stepRates;

        public PVPLuanDouMode()
        {
            this.rankList = new System.Collections.Generic.List<PPvpLdRank>();
            // Starts at 1, so there is a page limit before any rank reply has arrived.
            this.RankPageMax = 1;
            // Uses the local clock until the first state reply replaces it with a time based on
            // server time.
            this.ActOverDate = System.DateTime.Now;
            this.stepRates = new float[] { 0.057f, 0.235f, 0.414f, 0.592f, 0.77f, 0.947f, 1f };
        }

        public PPvpLdRank GetSelfRankInfo() 
        {
            // Builds a rank row for the player from the stored self info, so Func_59_3 must have
            // stored it first.
            return new PPvpLdRank
            {
                pos = this.selfInfo.pos,
                name = MeVo.instance.Name,
                score = this.selfInfo.score,
                kill = this.selfInfo.kill
            };
        }

        public override bool ShowTips
        {
            get 
            {
                // Tips are shown only when the base flag is set and the activity id also used by
                // PVPLuanDouControl passes the open-level check.
                return base.ShowTips && OpenLevelLimitManager.CheckOpenState(99, false);
            }
            set 
            {
                base.ShowTips = value;
                // Passes on the checked value from the getter, not the raw value that was just
                // set.
                Singleton<ExperienceMode>.Instance.UpdateActBtn(99, this.ShowTips);
            }
        }

        public bool IsActivityTime
        {
            get 
            {
                DateTime now = com.game.utils.TimeUtil.GetTime(ServerTime.Instance.Timestamp);
                return now < this.ActOverDate;
            }
        }

        public string GetActTimeRemaining()
        {
            DateTime now = com.game.utils.TimeUtil.GetTime(ServerTime.Instance.Timestamp);
            TimeSpan remaining = this.ActOverDate - now;
            // Only the Minutes and Seconds parts are used, with seconds padded to two digits. Any
            // hours are dropped, so 1h 5m 7s shows as "5:07".
            string seconds = (remaining.Seconds < 10) ? ("0" + remaining.Seconds) : remaining.Seconds.ToString();
            return remaining.Minutes + ":" + seconds;
        }

        public float GetSBBarRate(int[] steps, int value, int start = 0)
        {
            // A value at or past the last step fills the bar. This also keeps steps[i + 1] inside
            // the array in the loop below.
            if (value >= steps[steps.Length - 1])
            {
                return 1f;
            }
            float stepRate = this.stepRates[0];
            float baseRate = 0f;
            float stepStart = start;
            float stepLength = steps[0] - start;
            // Keeps the last step the value has reached. For steps {10, 20, 30} and value 15, the
            // result is 0.057 + 0.5 × (0.235 − 0.057) ≈ 0.146.
            for (int i = 0; i < steps.Length; i++)
            {
                if (value >= steps[i])
                {
                    baseRate = this.stepRates[i];
                    stepStart = steps[i];
                    stepLength = steps[i + 1] - steps[i];
                    stepRate = this.stepRates[i + 1] - this.stepRates[i];
                }
            }
            // Below the first step, the segment runs from start to steps[0] with a base of 0. With
            // start 0, steps[0] 10 and value 5, this gives 0.5 × 0.057 ≈ 0.029.
            float progress = (value - stepStart) / stepLength;
            return baseRate + progress * stepRate;
        }
    }
}
