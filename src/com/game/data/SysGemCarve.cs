/*
 * Data row holding one uint array of goods per unikey.
 */
namespace com.game.data
{
    public class SysGemCarve
    {
        public uint unikey;
        public uint[] goods;
    }
}
