/*
 * Record of public fields with no logic; all of its numeric fields are unsigned integers.
 */
namespace com.game.data
{
    public class SysMedicinePurifyVo
    {
        public uint unikey;
        public uint id;
        public string name;
        public uint exp;
        public uint addition;
        public uint goods;
        public uint gold;
    }
}
