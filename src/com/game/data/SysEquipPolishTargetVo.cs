/*
 * Data row pairing an id with a uint array named att.
 */
namespace com.game.data
{
    public class SysEquipPolishTargetVo
    {
        public uint unikey;
        public int id;
        public uint[] att;
    }
}
