/*
 * Data row with att and att_sum strings and a charm value.
 */
namespace com.game.data
{
    public class SysFlowerTargetVo
    {
        public uint unikey;
        public int id;
        public string att;
        public string att_sum;
        public int charm;
    }
}
