/*
 * Config row whose goods is a three-level uint array beside two scalar fields.
 */
namespace com.game.data
{
    public class SysLoveBox
    {
        public uint unikey;
        public uint id;
        public uint condition;
        public uint diam;
        public uint[][][] goods;
    }
}
