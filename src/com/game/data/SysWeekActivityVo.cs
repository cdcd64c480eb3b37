/*
 * Plain record with no logic.
 */
namespace com.game.data
{
    public class SysWeekActivityVo
    {
        public uint unikey;
        public uint id;
        public uint time;
        /// <summary>
        /// Each of the seven days, monday through sunday, has a string field and a matching uint
        /// field suffixed 1.
        /// </summary>
        public string monday;
        public uint monday1;
        public string tuesday;
        public uint tuesday1;
        public string wednesday;
        public uint wednesday1;
        public string thursday;
        public uint thursday1;
        public string friday;
        public uint friday1;
        public string saturday;
        public uint saturday1;
        public string sunday;
        public uint sunday1;
    }
}
