/*
 * Record of three unsigned-integer public fields with no behavior.
 */
namespace com.game.data
{
    public class SysMonoTimeVo
    {
        public uint unikey;
        public uint id;
        public uint time;
    }
}
