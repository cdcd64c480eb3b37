namespace com.game.data
{
    public class MapDataVo
    {
    }
}
