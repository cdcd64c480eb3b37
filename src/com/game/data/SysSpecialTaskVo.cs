/*
 * Data record; target is a jagged uint array, and the other fields are uints or strings left null
 * until assigned.
 */
namespace com.game.data
{
    public class SysSpecialTaskVo
    {
        public uint unikey;

        public string text;

        public string name;

        public uint icon;

        public string action;

        public uint effect;

        public uint[][] target;

        public SysSpecialTaskVo() { }

    }

}
