/*
 * Config row mixing several text fields with a jagged int price table; nothing here parses the
 * text, so readers must split it themselves.
 */
namespace com.game.data
{
    public class SysInvestmentVo
    {
        public uint unikey;
        public int id;
        public int group;
        public int order;
        public string need;
        public string goods;
        public int vip_limit;
        public int[][] price;
        public string title;
        public string remark;
        public string desc_a;
        public string desc_b;
    }
}
