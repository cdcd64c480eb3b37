/*
 * Data record; star is held as a string, guild as an int.
 */
namespace com.game.data
{
    public class SysUpgrade
    {
        public uint unikey;

        public uint id;

        public string name;

        public string star;

        public int guild;

        public SysUpgrade() { }

    }

}
