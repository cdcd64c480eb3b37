/*
 * Data row for one guide: trigger_type, a condition string, guide_type, and describe and talk
 * text.
 */
namespace com.game.data
{
    public class SysGuideVo
    {
        public uint unikey;
        public int guideID;
        public int trigger_type;
        public string condition;
        public int guide_type;
        public string guide_describe;
        public string talk;
    }
}
