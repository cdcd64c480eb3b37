/*
 * Method-free data record exposed to Lua; goods_reward is kept as unparsed text.
 */
using UnityEngine;
using XLua;

namespace com.game.data
{
    //命运试炼
    [LuaCallCSharp]
    [XLuaHotfix]
    public class SysChallengeGodReward
    {
        public uint unikey;
        public int id;
        public string goods_reward;
				
			
    }
}
