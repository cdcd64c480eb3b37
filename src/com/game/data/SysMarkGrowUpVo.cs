/*
 * Record with one level field and four parallel quality fields, with no behavior.
 */
namespace com.game.data
{
    public class SysMarkGrowUpVo
    {
        public uint unikey;
        public int level;
        public int quality_1;
        public int quality_2;
        public int quality_3;
        public int quality_4;
    }
}
