namespace Assets.Scripts.com.game.utils.Tile
{
    /// <summary>
    /// A transfer or copy point of a map: its position (x, z), its tile (tx, ty), the map it leads
    /// to and the tile it lands on there.
    /// </summary>
    public class MapTransferVo
    {
        public int id;
        public float x;
        public float z;
        public int tx;
        public int ty;
        public uint tar_Map;
        public int tar_tx;
        public int tar_ty;
    }
}
