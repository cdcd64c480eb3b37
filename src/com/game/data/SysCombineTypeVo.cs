/*
 * Method-free data record exposed to Lua, holding a type, an icon id and description text.
 */
using UnityEngine;
using XLua;

namespace com.game.data
{
    [LuaCallCSharp]
    [XLuaHotfix]
    public class SysCombineTypeVo
    {
        public uint unikey;
        public uint type;
        public uint type_icon;
        public string type_desc;
    }
}
