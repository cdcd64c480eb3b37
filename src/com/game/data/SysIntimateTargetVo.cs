/*
 * Config row whose att, att_sum and relationship are kept as raw strings.
 */
namespace com.game.data
{
    public class SysIntimateTargetVo
    {
        public uint unikey;
        public int id;
        public string att;
        public string att_sum;
        public int intimate;
        public string relationship;
    }
}
