/*
 * Data record for one convoy entry, keyed by unikey. cost and born_pos are uint arrays, and the
 * class has no behaviour of its own.
 */
namespace com.game.data
{
    public class ConvoyVo
    {
        public uint unikey;
        public uint id;
        public string name;
        public uint color;
        public uint[] cost;
        public uint fame;
        public uint gold;
        public uint model;
        public uint print;
        public uint model1;
        public uint print1;
        public uint model_radio;
        public uint hp;
        public uint hurt;
        public uint[] born_pos;
    }
}
