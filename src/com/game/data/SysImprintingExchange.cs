/*
 * Config row of four uint fields with no logic attached.
 */
namespace com.game.data
{
    public class SysImprintingExchange
    {
        public uint unikey;
        public uint id;
        public uint type;
        public uint material;
    }
}
