/*
 * Serializable data record; prize is kept as a string, lvl and wand_count as ints.
 */
using System;

namespace com.game.data
{
    [System.Serializable]
    public class SysWandVo
    {
        public uint unikey;

        public int lvl;

        public int wand_count;

        public string prize;

        public SysWandVo() { }

    }

}
