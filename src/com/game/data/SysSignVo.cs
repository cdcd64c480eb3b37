/*
 * Data record of signed int fields plus a goods string, with no logic.
 */
namespace com.game.data
{
    public class SysSignVo
    {
        public uint unikey;

        public int day;

        public int time;

        public int vip;

        public string goods;

        public SysSignVo() { }

    }

}
