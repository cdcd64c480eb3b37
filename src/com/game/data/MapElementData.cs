namespace com.game.data
{
    /// <summary>
    /// Kinds of the elements in a map layout file (Data/Map/&lt;resource id&gt;.txt); the value is the
    /// element's itemType.
    /// </summary>
    public class MapElementData
    {
        public enum MapElement
        {
            MAP_START = 1,
            MAP_BORN = 2,
            MAP_END = 3,
            MAP_NPC = 4,
            MAP_MONSTER = 5,
            MAP_TRAP = 6,
            MAP_VAR_ITEM = 7
        }
    }
}
