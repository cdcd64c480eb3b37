/*
 * Plain record with a string name among uint fields and no behaviour.
 */
namespace com.game.data
{
    public class SysStarLvlVo
    {
        public uint unikey;

        public uint id;

        public string name;

        public uint lvl;

        public SysStarLvlVo() { }

    }

}
