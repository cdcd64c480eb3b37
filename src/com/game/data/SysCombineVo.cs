/*
 * Method-free data record exposed to Lua through xLua.
 */
using UnityEngine;
using XLua;

namespace com.game.data
{
    [LuaCallCSharp]
    [XLuaHotfix]
    public class SysCombineVo
    {
        public uint unikey;
        public uint id;
        public uint type;
        public uint job;
        public uint[] target;
        public uint target_quality;
        public string target_name;
        /// <summary>
        /// Jagged uint array, so each inner array may have its own length.
        /// </summary>
        public uint[][] formula;
        public uint[] cost;
        public uint chance;				
    }
}
