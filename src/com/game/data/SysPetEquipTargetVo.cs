/*
 * Record with a key, an id and an unsigned att array.
 */
namespace com.game.data
{
    public class SysPetEquipTargetVo
    {
        public uint unikey;
        public uint id;
        public uint[] att;
    }
}
