namespace com.game.data
{
    public class SysExchangeCrystalTypeVo
    {
        public int icon;
        public string name;
    }
}
