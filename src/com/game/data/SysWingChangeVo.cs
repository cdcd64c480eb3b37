/*
 * Plain record with no logic; its string fields stay null until assigned.
 */
namespace com.game.data
{
    public class SysWingChangeVo
    {
        public uint unikey;
        public int id;
        public string att;
        public string desc;
        public int direction;
        public string resolve;
    }
}
