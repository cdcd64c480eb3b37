/*
 * Data row pairing a lvl with one attr value.
 */
namespace com.game.data
{
    public class SysGemTarget
    {
        public uint unikey;
        public uint lvl;
        public uint attr;
    }
}
