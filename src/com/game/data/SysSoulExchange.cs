/*
 * Data record of four uint fields with an empty constructor and no behaviour.
 */
namespace com.game.data
{
    public class SysSoulExchange
    {
        public uint unikey;

        public uint id;

        public uint type;

        public uint material;

        public SysSoulExchange() { }

    }

}
