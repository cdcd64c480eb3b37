/*
 * Data record pairing lvl with space, both uint, no logic.
 */
namespace com.game.data
{
    public class SysTrumpAssistSpaceVo
    {
        public uint unikey;

        public uint lvl;

        public uint space;

        public SysTrumpAssistSpaceVo() { }

    }

}
