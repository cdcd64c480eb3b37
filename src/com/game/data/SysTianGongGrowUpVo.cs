/*
 * Data record of three int fields besides unikey, no logic.
 */
namespace com.game.data
{
    public class SysTianGongGrowUpVo
    {
        public uint unikey;

        public int level;

        public int exp;

        public int ratio;

        public SysTianGongGrowUpVo() { }

    }

}
