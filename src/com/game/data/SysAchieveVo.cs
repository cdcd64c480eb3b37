/*
 * Method-free data record whose public fields xLua exposes to Lua; Serializable lets serializers
 * persist those fields.
 */
using System;
using UnityEngine;
using XLua;

namespace com.game.data
{
    //成就
    [LuaCallCSharp]
    [XLuaHotfix]
    [Serializable]
    public class SysAchieveVo
    {
        public uint unikey;
        public int id;
        public int type;
        public string describe;
        public string condition;
        public string reward;
				
			
    }
}
