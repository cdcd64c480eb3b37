/*
 * Public-field record without behavior; combine, condition and price are unsigned arrays, and
 * condition_desc is separate text.
 */
namespace com.game.data
{
    public class SysRelicVo
    {
        public uint unikey;
        public uint id;
        public uint type;
        public uint job;
        public string name;
        public uint[] combine;
        public uint[] condition;
        public string condition_desc;
        public uint[] price;
    }
}
