/*
 * Plain record of public fields with no behavior; add_reward, a jagged array, is null until
 * assigned.
 */
namespace com.game.data
{
    public class SysLoveTaskVo
    {
        public uint unikey;
        public uint id;
        public uint type;
        public uint act;
        public uint parameter;
        public int reward;
        public string desc;
        public uint[][] add_reward;
        public uint guild;
    }
}
