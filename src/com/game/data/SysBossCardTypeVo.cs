/*
 * Method-free data record exposed to Lua; icon is stored as a string and boss_card as a uint
 * array.
 */
using UnityEngine;
using XLua;

namespace com.game.data
{
    //BOSS图鉴类型描述
    [LuaCallCSharp]
    [XLuaHotfix]
    public class SysBossCardTypeVo
    {
        public uint unikey;
        public uint id;
        public string icon;
        public string name;
        public uint[] boss_card;
				
			
    }
}
