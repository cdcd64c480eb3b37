/*
 * Public-field record with no methods; need and reward are jagged arrays, null until set.
 */
namespace com.game.data
{
    public class SysLove_guide
    {
        public uint unikey;
        public uint id;
        public uint[][] need;
        public string need_des;
        public string des;
        public uint[][] reward;
        public uint guide;
    }
}
