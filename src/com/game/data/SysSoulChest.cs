/*
 * Serializable data record; start_time, end_time, special and today_hot are raw strings that
 * nothing here parses.
 */
using System;

namespace com.game.data
{
    [System.Serializable]
    public class SysSoulChest
    {
        public uint unikey;

        public int id;

        public string start_time;

        public string end_time;

        public string special;

        public int week_hot;

        public string today_hot;

        public SysSoulChest() { }

    }

}
