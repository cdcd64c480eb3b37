/*
 * Record of a key, a signed num and an unsigned reward array.
 */
namespace com.game.data
{
    public class SysRoadsReward
    {
        public uint unikey;
        public int num;
        public uint[] reward;
    }
}
