/*
 * Method-free data record exposed to Lua, holding a name and four uint fields.
 */
using UnityEngine;
using XLua;

namespace com.game.data
{
    //修炼活动
    [LuaCallCSharp]
    [XLuaHotfix]
    public class SysCultivateActivity
    {
        public uint unikey;
        public string name;
        public uint paixu;
        public uint active;
        public uint times;
        public uint guide_id;
				
			
    }
}
