/*
 * Data record without behaviour; condition and reward are jagged uint arrays of unchecked inner
 * length.
 */
namespace com.game.data
{
    public class SysTeamTaskVo
    {
        public uint unikey;

        public uint id;

        public uint type;

        public uint map;

        public string describe;

        public uint[][] condition;

        public uint[][] reward;

        public SysTeamTaskVo() { }

    }

}
