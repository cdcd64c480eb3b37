/*
 * Carries a remaining count and per-dungeon list for UPDATE_INFO listeners.
 */
using System.Collections.Generic;
using PCustomDataType;

namespace Assets.Scripts.com.game.module.DungeonEnter
{
    class DailyDungeonInfoVo
    {
        public ushort remain;
        public List<PDungeonDailyInfo> list;
    }
}
