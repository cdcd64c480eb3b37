/*
 * Record whose refinery field keeps its data as an unparsed string.
 */
namespace com.game.data
{
    public class SysRefineryAttVo
    {
        public uint unikey;

        public int id;

        public string refinery;
    }
}
