/*
 * Method-free data record exposed to Lua; rank is a flat uint array and reward is a jagged one.
 */
using UnityEngine;
using XLua;

namespace com.game.data
{
    [LuaCallCSharp]
    [XLuaHotfix]
    public class SysBraveDuelRankVo
    {
        public uint unikey;
        public uint section;
        public uint figure;
        public uint rank_id;
        public uint[] rank;
        public uint[][] reward;
        public uint title;
				
			
    }
}
