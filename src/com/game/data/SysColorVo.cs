/*
 * Method-free data record of four int fields plus unikey, exposed to Lua.
 */
using UnityEngine;
using XLua;

namespace com.game.data
{
    [LuaCallCSharp]
    [XLuaHotfix]
    public class SysColorVo
    {
        public uint unikey;
        public int item;
        public int number;
        public int need_lvl;
        public int effect;
        
    }
}
