/*
 * Method-free data record exposed to Lua, with three int fields and special held as text.
 */
using UnityEngine;
using XLua;

namespace com.game.data
{
    [LuaCallCSharp]
    [XLuaHotfix]
    public class SysChouJiangReward
    {
        public uint unikey;
        public int type;
        public int lvl;
        public int item;
        public string special;
				
			
    }
}
