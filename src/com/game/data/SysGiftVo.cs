/*
 * Data row giving a gift id its type and nested goods arrays.
 */
namespace com.game.data
{
    public class SysGiftVo
    {
        public uint unikey;
        public int id;
        public int type;
        public uint[][][] goods;
    }
}
