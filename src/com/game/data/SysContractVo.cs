/*
 * Method-free data record exposed to Lua; att and goods are flat uint arrays alongside five scalar
 * uint fields.
 */
using UnityEngine;
using XLua;

namespace com.game.data
{
    [LuaCallCSharp]
    [XLuaHotfix]
    public class SysContractVo
    {
        public uint unikey;
        public uint type;
        public uint lvl;
        public uint[] att;
        public uint[] goods;
        public uint number;
        public uint diam;
        public uint vip_lvl;
		
    }
}
