/*
 * Method-free data record exposed to Lua; lvl and id are separate uint arrays, and nothing here
 * keeps their lengths equal.
 */
using UnityEngine;
using XLua;

namespace com.game.data
{
    //护送等级
    [LuaCallCSharp]
    [XLuaHotfix]
    public class SysConvoyLvl
    {
        public uint unikey;
        public uint map;//地图id
        public uint[] lvl;//护送等级列表
        public uint[] id;// 护送列表
				
			
    }
}
