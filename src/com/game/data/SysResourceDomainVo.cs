/*
 * Public-field record; id and type are bytes, so they range only from 0 to 255.
 */
namespace com.game.data
{
    public class SysResourceDomainVo
    {
        public uint unikey;
        public byte id;
        public byte type;
        public uint[][] goods_reward;
        public uint[] build_exp;
        public uint start_lvl;
        public string name;
    }
}
