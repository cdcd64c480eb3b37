/*
 * Method-free data record exposed to Lua through xLua; it holds uint arrays nested one, two and
 * three levels deep.
 */
using UnityEngine;
using XLua;

namespace com.game.data
{
    //BOSS图鉴
    [LuaCallCSharp]
    [XLuaHotfix]
    public class SysBossCard
    {
        public uint unikey;
        public uint id;
        public uint type;
        public uint[][] guild;
        public string name;
        public uint icon;
        public uint color;
        public uint fragment;
        public uint[] number;
        public uint[][][] att;
				
			
    }
}
