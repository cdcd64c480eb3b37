/*
 * Data row pairing an id with a jagged uint array named type.
 */
namespace com.game.data
{
    public class SysExchange
    {
        public uint unikey;
        public uint id;
        public uint[][] type;
    }
}
