/*
 * Method-free data record exposed to Lua; icon is an int array, while res_id is a single int.
 */
using UnityEngine;
using XLua;

namespace com.game.data
{
    //每日目标
    [LuaCallCSharp]
    [XLuaHotfix]
    public class SysDailyGoalVo
    {
        public uint unikey;
        public int id;
        public string name;
        public int[] icon;
        public string desc;
        public string item_reward;
        public int need_times;
        public int need_lvl;
        /// <summary>
        /// start_time and end_time are stored as strings, not as parsed time values.
        /// </summary>
        public string start_time;
        public string end_time;
        public int res_id;
        public int direction;				
    }
}
