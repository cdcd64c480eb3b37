/*
 * Plain record with no logic; name and both arrays default to null until assigned.
 */
namespace com.game.data
{
    public class SysWardrobeSuit
    {
        public uint unikey;
        public uint id;
        public uint job;
        public string name;
        public uint[] form;
        public uint[] effect;
    }
}
