/*
 * Config row with a string icon array, a jagged reward table and a level.
 */
namespace com.game.data
{
    public class SysLivenessVo
    {
        public uint unikey;
        public string[] icon;
        public uint[][] reward;
        public uint lvl;
    }
}
