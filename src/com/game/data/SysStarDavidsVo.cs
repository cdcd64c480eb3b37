/*
 * Data record pairing an id with a jagged attr array, no logic.
 */
namespace com.game.data
{
    public class SysStarDavidsVo
    {
        public uint unikey;

        public uint id;

        public uint[][] attr;

        public SysStarDavidsVo() { }

    }

}
