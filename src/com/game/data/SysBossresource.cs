/*
 * Method-free data record exposed to Lua; goods_reward nests three array levels, while place and
 * vip are flat arrays.
 */
using UnityEngine;
using XLua;

namespace com.game.data
{
    [LuaCallCSharp]
    [XLuaHotfix]
    public class SysBossresource
    {
        public uint unikey;
        public uint map_id;
        public uint rebirth_id;
        public uint boss_id;
        public uint[] place;
        public uint[][][] goods_reward;
        public uint[] vip;
		
    }
}
