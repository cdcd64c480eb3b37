/*
 * Method-free data record exposed to Lua through xLua.
 */
using UnityEngine;
using XLua;

namespace com.game.data
{
    [LuaCallCSharp]
    [XLuaHotfix]
    public class SysBattleFieldVo
    {
        public uint unikey;
        public uint map_id;
        public uint rebirth_id;
        public uint boss_id;
        public uint condition;
        /// <summary>
        /// Three-level jagged array, and each level may vary in length.
        /// </summary>
        public uint[][][] goods_reward;
				
			
    }
}
