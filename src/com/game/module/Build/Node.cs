namespace Com.Game.Module.Build
{
    /// <summary>
    /// A tile of the map grid, as the path finder hands it out.
    /// </summary>
    public class Node
    {
        public int x;
        public int y;

        public Node(int x, int y)
        {
            this.x = x;
            this.y = y;
        }
    }
}
