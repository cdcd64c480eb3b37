/*
 * Has the same field names and types as SysVipGiftVo; no logic here.
 */
namespace com.game.data
{
    public class SysVipReward
    {
        public uint unikey;

        public uint level;

        public uint[] reward;

        public uint[] model;

        public uint model_type;

        public SysVipReward() { }

    }

}
