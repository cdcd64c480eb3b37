/*
 * Data row giving each id a type, a name and a guide_id.
 */
namespace com.game.data
{
    public class SysFindBackVo
    {
        public uint unikey;
        public uint id;
        public uint type;
        public string name;
        public uint guide_id;
    }
}
