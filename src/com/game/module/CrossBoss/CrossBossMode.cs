/*
 * Records whether the cross-boss event is running and when it ends, then passes the change on.
 * UpdateTime stores both values, updates the activity button through ExperienceMode, and raises
 * DataUpdate(1) for listeners.
 */
namespace com.game.module.CrossBoss
{
    using com.game.module.test;
    using com.game.module.Experience;
    using UnityEngine;

    internal class CrossBossMode : BaseMode<CrossBossMode>
    {
        public const byte UPDATE_TIME = 1;

        public bool IsStart { get; private set; }

        public float EndTime { get; private set; }

        public void UpdateTime(bool isStart, ushort remain_time)
        {
            this.IsStart = isStart;
            // EndTime is an absolute realtimeSinceStartup value in seconds. For example,
            // remain_time 120 at 30.5 gives 150.5. When the event ends it is simply the current
            // time.
            this.EndTime = Time.realtimeSinceStartup + remain_time;
            this.UpdateActBtnState(0xc3, this.IsStart);
            base.DataUpdate(1);
        }

        private void UpdateActBtnState(int type, bool isShow)
        {
            Singleton<ExperienceMode>.Instance.DataUpdateWithParam(1, new ExperienceActBtnUpdateEvent(type, isShow));
            Singleton<ExperienceMode>.Instance.UpdateActBtn(0xc3, isShow);
        }
    }
}
