/*
 * Config row with public fields only; cost and attr are jagged, so each of their entries is a
 * separate uint array that may differ in length.
 */
namespace com.game.data
{
    public class SysGuildAnimalVo
    {
        public uint unikey;
        public uint lvl;
        public uint bless;
        public uint[] contribut;
        public uint[] exp_add;
        public uint[][] cost;
        public uint exp;
        public uint[][] attr;
        public uint mount_id;
        public uint mount_stage;
        public uint model_radio;
    }
}
