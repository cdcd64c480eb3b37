/*
 * Five plain record classes share this namespace, each with a uint unikey and public fields but no
 * methods. Much of their structured data, such as attr, formula, cost, reward and group, is held
 * in strings left for other code to parse.
 */
namespace com.game.data
{
    public class SysPower
    {
        public uint unikey;
        public int id;
        public string name;
        public int big_icon;
        public int down_icon;
        public int icon;
        public int quality;
        public int color;
        public int type;
        public string attr;
        public int self_exp;
        public int exp_ratio;
        public int suit;
        public string formula;
    }

    /// <summary>
    /// Pairs a signed level with a signed exp value.
    /// </summary>
    public class SysPowerGrowUp
    {
        public uint unikey;
        public int level;
        public int exp;
    }

    /// <summary>
    /// order, reward and desc are all raw strings.
    /// </summary>
    public class SysPowerOrderVo
    {
        public uint unikey;
        public int id;
        public string order;
        public string reward;
        public string desc;
    }

    /// <summary>
    /// cost and reward are strings, while type, rate and res are ints.
    /// </summary>
    public class SysPowerStarVo
    {
        public uint unikey;
        public int id;
        public int type;
        public int rate;
        public string name;
        public string info;
        public int res;
        public string cost;
        public string reward;
        public string desc;
    }

    /// <summary>
    /// fight_point is the only numeric field besides id and unikey.
    /// </summary>
    public class SysPowerSuit
    {
        public uint unikey;
        public int id;
        public string name;
        public string group;
        public string effect;
        public int fight_point;
    }
}
