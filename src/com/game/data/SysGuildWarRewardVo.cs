/*
 * Config row that keeps goods as unparsed text rather than as arrays.
 */
namespace com.game.data
{
    public class SysGuildWarRewardVo
    {
        public uint unikey;
        public int id;
        public string goods;
    }
}
