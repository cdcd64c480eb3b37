/*
 * Config row with a single int ratio beside its unikey.
 */
namespace com.game.data
{
    public class SysJobDamageRatioVo
    {
        public uint unikey;
        public int ratio;
    }
}
