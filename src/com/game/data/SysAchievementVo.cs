/*
 * Method-free data record exposed to Lua through xLua; unset fields keep their defaults, which are
 * zero for numbers and null for strings and arrays.
 */
using UnityEngine;
using XLua;

namespace com.game.data
{
    [LuaCallCSharp]
    [XLuaHotfix]
    public class SysAchievementVo
    {
        public uint unikey;
        public int id;
        public string name;
        public int type;
        public int subtype;
        public uint[] array;
        public int level;
        public int condition;
        public uint[] attr;
        public int reward;
        public string dec;
				
			
    }
}
