/*
 * Data record holding a ushort id, two uint fields and a uint list.
 */
using System.Collections.Generic;

namespace com.game.data
{
    public class BOSSHistoryVo
    {
        public ushort id;
        public uint boren_boss;
        public uint bet_rateNum;
        public List<uint> list_betBoss;
    }
}
