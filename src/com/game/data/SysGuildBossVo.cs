/*
 * Config row of int fields plus a show_reward text, read through BaseDataMgr's class lookups.
 */
namespace com.game.data
{
    public class SysGuildBossVo
    {
        public uint unikey;
        public int id;
        public int map;
        public int boss;
        public int active_value;
        public int level;
        public string show_reward;
    }
}
