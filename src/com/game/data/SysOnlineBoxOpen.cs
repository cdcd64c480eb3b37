/*
 * Serializable record of four public fields, with no methods.
 */
using System;

namespace com.game.data
{
    [Serializable]
    public class SysOnlineBoxOpen
    {
        public uint unikey;
        public int id;
        public int gold;
        public int time;
    }
}
