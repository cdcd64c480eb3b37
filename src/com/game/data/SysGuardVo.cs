/*
 * Guard data row keyed by id rather than unikey, with attr strings kept as loaded.
 */
namespace com.game.data
{
    public class SysGuardVo
    {
        public int id;
        public string name;
        public int price;
        public string equiped_attr;
        public string attr;
        public int lvl;
        public int previous;
        public int effect;
    }
}
