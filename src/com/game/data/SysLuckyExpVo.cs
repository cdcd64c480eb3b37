/*
 * Record of three unsigned-integer public fields with no behavior.
 */
namespace com.game.data
{
    public class SysLuckyExpVo
    {
        public uint unikey;
        public uint id;
        public uint exp;
    }
}
