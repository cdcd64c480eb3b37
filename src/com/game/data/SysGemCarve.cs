namespace com.game.data
{
    public class SysGemCarve
    {
        public uint[] goods;
    }
}
