/*
 * Config row where each int field is paired with a matching award text, plus a reward_title; the
 * award texts aren't parsed here.
 */
namespace com.game.data
{
    public class SysLevelVo
    {
        public uint unikey;
        public int spirit;
        public string spirit_award;
        public int equipment;
        public string equipment_award;
        public int medicine;
        public string medicine_award;
        public int trump;
        public string trump_award;
        public int equip;
        public string equip_award;
        public int reward_title;
    }
}
