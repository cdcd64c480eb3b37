/*
 * Method-free data record of six public fields, exposed to Lua through xLua, with extra_reward
 * held as raw text.
 */
using UnityEngine;
using XLua;

namespace com.game.data
{
    [LuaCallCSharp]
    [XLuaHotfix]
    public class SysAdventure
    {
        public uint unikey;
        public int map_id;
        public int gold_reward;
        public int expedition;
        public string extra_reward;
        public int level;
				
			
    }
}
