/*
 * Method-free data record of four public fields, exposed to Lua through xLua.
 */
using UnityEngine;
using XLua;

namespace com.game.data
{
    [LuaCallCSharp]
    [XLuaHotfix]
    public class SysAchievementTypeVo
    {
        public uint unikey;
        public int type;
        public string name;
        public uint icon;
				
			
    }
}
