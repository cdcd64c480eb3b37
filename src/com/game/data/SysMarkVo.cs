/*
 * Public-field record; the using System directive lets name be declared as String, which is the
 * same type as string.
 */
using System;

namespace com.game.data
{
    public class SysMarkVo
    {
        public uint unikey;
        public int id;
        public int attr;
        public String name;
        public string value;
        public int lvl_limit;
        public int quality;
        public int power;
    }
}
