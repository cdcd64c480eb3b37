/*
 * Data record pairing int type and vip with a string value.
 */
namespace com.game.data
{
    public class SysVipDroitVo
    {
        public uint unikey;

        public int type;

        public int vip;

        public string value;

        public SysVipDroitVo() { }

    }

}
