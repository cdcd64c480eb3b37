namespace com.game.module.map
{
    /// <summary>
    /// An element of a map's layout (MapDataVo): its kind (itemType, see MapElementData), config
    /// id and place in world units (x, z) and tiles (tx, ty); barriers also list the tiles they
    /// block and the spot from which they open.
    /// </summary>
    public class MapElementVo
    {
        public int itemType;
        public int id;
        public string name;
        public float x;
        public float z;
        public int tx;
        public int ty;
        public byte monsterBarrierGroup;
        public int[] barriersX = new int[0];
        public int[] barriersZ = new int[0];
        public float openPtX;
        public float openPtZ;
        public float openPtDistance;
        /// <summary>
        /// The two ends of a barrier's wall (world units).
        /// </summary>
        public float barrierPt1X;
        public float barrierPt1Z;
        public float barrierPt2X;
        public float barrierPt2Z;
    }
}
