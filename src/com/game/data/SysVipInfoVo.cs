/*
 * Data record with no behaviour; reward and the display_des strings are raw text, and display_id
 * is a uint array of unchecked length.
 */
namespace com.game.data
{
    public class SysVipInfoVo
    {
        public uint unikey;

        public int id;

        public int vip;

        public string describe;

        public int exp;

        public string reward;

        public int diam_bonus;

        public uint[] display_id;

        public string display_des1;

        public string display_des2;

        public SysVipInfoVo() { }

    }

}
