/*
 * Method-free data record exposed to Lua; show_reward is a jagged uint array.
 */
using UnityEngine;
using XLua;

namespace com.game.data
{
    [LuaCallCSharp]
    [XLuaHotfix]
    public class SysCrossServerBossVo
    {
        public uint unikey;
        public uint id;
        public uint monster;
        public uint max_harm;
        public uint[][] show_reward;
				
			
    }
}
