/*
 * Config row for one task, fetched by BaseDataMgr.GetSysTaskVo with a uint id, and null when the
 * table has no such row. Many fields, such as npcMid, level, kill_monster, req and item_reward,
 * are raw strings that this class never parses, so each reader must split them itself; the rest
 * are plain ints, uints and bools.
 */
namespace com.game.data
{
    public class SysTask
    {
        public uint unikey;
        public int taskId;
        public string name;
        public uint npcStart;
        public string npcMid;
        public uint npcEnd;
        public int order;
        public string change;
        public string trace_accept;
        public string accept_text;
        public string trace_uncom;
        public string uncom_text;
        public string trace_com;
        public string com_text;
        public int type;
        public int subType;
        public string ins_req;
        public bool processShow;
        public string talk_accept_1;
        public string talk_accept_2;
        public string talk_accept_3;
        public string talk_com_1;
        public string talk_com_2;
        public string talk_com_3;
        public string talk_mid;
        public uint pre_task;
        public uint next_task;
        public uint give_goods;
        public string talk_uncom;
        public string level;
        public int accept_icon;
        public int uncom_icon;
        public int com_icon;
        public int times;
        public string kill_monster;
        public uint talk;
        public string req;
        public int exp;
        public int gold;
        public int diam;
        public int spirit;
        public int star;
        public bool ir_pro_limit;
        public string item_reward;
        public int guild_exp;
        public int guild_con;
        public int guild_mon_exp;
    }
}
