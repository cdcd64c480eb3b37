/*
 * Public-field record; attr is a jagged array, and the other fields are unsigned integers.
 */
namespace com.game.data
{
    public class SysRoleRebirthVo
    {
        public uint unikey;
        public uint id;
        public uint gold;
        public uint level;
        public uint lilian;
        public uint[][] attr;
    }
}
