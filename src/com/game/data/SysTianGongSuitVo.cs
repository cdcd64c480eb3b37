/*
 * Data record whose group and effect are raw strings; fight_point is a signed int.
 */
namespace com.game.data
{
    public class SysTianGongSuitVo
    {
        public uint unikey;

        public int id;

        public string name;

        public string group;

        public string effect;

        public int fight_point;

        public SysTianGongSuitVo() { }

    }

}
