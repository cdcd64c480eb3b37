/*
 * Data row for one guide ID, with lvl, taskid, start_npc, name, rules and log values.
 */
namespace com.game.data
{
    public class SysGuideLimitVo
    {
        public uint unikey;
        public int ID;
        public int lvl;
        public uint taskid;
        public uint start_npc;
        public string name;
        public string rules;
        public int log;
    }
}
