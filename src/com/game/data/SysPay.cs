/*
 * Public-field record with no behavior; apart from unikey and name, every field is a signed int,
 * each zero until set.
 */
namespace com.game.data
{
    public class SysPay
    {
        public uint unikey;
        public int type;
        public string name;
        public int money;
        public int diamond;
        public int icon;
        public int hot;
        public int diam_type;
        public int doublebonus;
        public int doublebonus_1;
        public int bonus;
        public int pay_mode;
    }
}
