/*
 * Config row for one item, the class BaseDataMgr.getGoodsVo returns for a table id, or null when
 * the id has no row; GetWingMinlvl reads lvl from it and falls back to 0 when the row is missing.
 * Many fields stay as unparsed strings.
 */
namespace com.game.data
{
    public class SysItemVo
    {
        public uint unikey;
        public int id;
        public string name;
        public string desc;
        public int icon;
        public int big_icon;
        public int right_icon;
        public int down_icon;
        public string use_tips;
        public string source;
        public int type;
        public int subtype;
        public int color;
        /// <summary>
        /// Read by BaseDataMgr.GetWingMinlvl, which casts it to uint and returns it as the wing's
        /// minimum level.
        /// </summary>
        public int lvl;
        public int vip;
        public string need_goods;
        public bool can_use;
        public int direction;
        public string type_tips;
        public int job;
        public int max_stack;
        public int price;
        public bool can_sell;
        public bool sell_prompt;
        public bool can_drop;
        public bool destruct_prompt;
        public int time_type;
        public int time;
        public string value;
        public string attr;
        public int goods_price;
        public int cost;
        public string display;
        public string formula;
        public string other;
        public string show;
        public uint min_price;
        public int feed_exp;
        public bool can_market;
        public int[] auction_type;
        public uint max_use;
        public bool fast_use;
        public int num;
    }
}
