/*
 * Data row pairing an id with a jagged uint array of att entries.
 */
namespace com.game.data
{
    public class SysEquipTransTarget
    {
        public uint unikey;
        public uint id;
        public uint[][] att;
    }
}
