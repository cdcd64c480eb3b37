/*
 * Data row pairing an id with a single uint array of att values.
 */
namespace com.game.data
{
    public class SysEquipStrTargetVo
    {
        public uint unikey;
        public int id;
        public uint[] att;
    }
}
