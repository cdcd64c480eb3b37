/*
 * Data row giving a crystal type its icon number and name.
 */
namespace com.game.data
{
    public class SysExchangeCrystalTypeVo
    {
        public uint unikey;
        public uint type;
        public int icon;
        public string name;
    }
}
