/*
 * Config row listing mon_id values in an array beside a goods_name text.
 */
namespace com.game.data
{
    public class SysKillerCollectionVo
    {
        public uint unikey;
        public uint id;
        public uint[] mon_id;
        public string goods_name;
    }
}
