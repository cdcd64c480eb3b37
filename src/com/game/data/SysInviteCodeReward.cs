/*
 * Config row pairing a jagged reward table with a flat condition array.
 */
namespace com.game.data
{
    public class SysInviteCodeReward
    {
        public uint unikey;
        public uint id;
        public uint type;
        public uint[][] reward;
        public uint[] condition;
        public string desc;
    }
}
