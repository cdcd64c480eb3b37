/*
 * Method-free data record holding an id, a name and a price, exposed to Lua.
 */
using UnityEngine;
using XLua;

namespace com.game.data
{
    [LuaCallCSharp]
    [XLuaHotfix]
    public class SysAttrPrice
    {
        public uint unikey;
        public uint id;
        public string name;
        public uint price;
				
			
    }
}
