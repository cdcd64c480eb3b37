/*
 * Serializable record exposed to Lua holding typeList and posList as plain strings; String and
 * string name the same type.
 */
using System;
using UnityEngine;
using System.Xml.Serialization;
using XLua;

namespace com.game.data
{
    [LuaCallCSharp]
    [XLuaHotfix]
    [Serializable]
    public class SysCopyPointVo
    {

        public uint unikey;
        public string typeList;

        public String posList;
				
			
    }
}
