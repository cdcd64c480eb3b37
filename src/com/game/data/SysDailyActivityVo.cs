/*
 * Method-free data record exposed to Lua that mixes scalar ints, strings, bools, and flat and
 * jagged uint arrays.
 */
using UnityEngine;
using XLua;

namespace com.game.data
{
    [LuaCallCSharp]
    [XLuaHotfix]
    public class SysDailyActivityVo
    {
        public uint unikey;
        public int id;
        public int order;
        public string name;
        public int type;
        public uint[] tab;
        public uint tab1;
        /// <summary>
        /// times is stored as text, while limit, each and max below are ints.
        /// </summary>
        public string times;
        public int limit;
        public int each;
        public int max;
        public int icon;
        /// <summary>
        /// rewards, rewards_bind and during_time are jagged arrays whose inner arrays may differ in
        /// length.
        /// </summary>
        public uint[][] rewards;
        public uint[][] rewards_bind;
        public uint[][] during_time;
        public uint[] week;
        public string info;
        public string mode;
        public string des;
        public uint ranks;
        public uint[] map;
        public uint is_limit;
        public bool is_match;
        public bool is_inter;
        public int des_priority;
        public string des_limit;
        public int show;
        public int shishen_order;
				
			
    }
}
