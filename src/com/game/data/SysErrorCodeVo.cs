/*
 * Data row mapping an error code id to its desc text.
 */
namespace com.game.data
{
    public class SysErrorCodeVo
    {
        public uint unikey;
        public int id;
        public string desc;
    }
}
