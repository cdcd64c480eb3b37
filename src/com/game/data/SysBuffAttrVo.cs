/*
 * Method-free data record exposed to Lua, holding buff and resist attribute ids with their names,
 * plus a buff array.
 */
using UnityEngine;
using XLua;

namespace com.game.data
{
    [LuaCallCSharp]
    [XLuaHotfix]
    public class SysBuffAttrVo
    {
        public uint unikey;
        public uint buff_attr_id;
        public string buff_attr_name;
        public uint resist_attr_id;
        public string resist_attr_name;
        public uint[] buff;
				
			
    }
}
