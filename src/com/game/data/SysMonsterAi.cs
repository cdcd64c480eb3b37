/*
 * Record of four public fields; [Serializable] lets .NET serializers that honor the attribute
 * handle it.
 */
using System;

namespace com.game.data
{
    [Serializable]
    public class SysMonsterAi
    {
        public uint unikey;
        public int id;
        public int walk_time;
        public int attack_time;
    }
}
