/*
 * Copies a byte tile grid into a walkable flag array once at construction, then answers
 * walkability queries, runs an eight-direction A* search with cost 1 per straight step and 1.4142
 * per diagonal, samples straight lines for clear passage, and searches outward for free tiles.
 * Every lookup goes through getTileWalkable, which treats out-of-range tiles as blocked, so no
 * method indexes outside the grid. Tile keys in the search are y * cols + x. setTileWalkable
 * changes the copy only, not the source tiles.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Com.Game.Module.Build
{
    /// <summary>
    /// Path finding on a map's tile grid (MapDataVo.tiles, row y then column x; bit 1 of a tile
    /// is walkable). Barriers switch tiles on and off. Positions are in tiles; world units are
    /// tiles / 1.6070609.
    /// </summary>
    public class AStar
    {
        private const float TILE_PER_UNIT = 1.6070609f;
        /// <summary>
        /// The first four entries are straight neighbours and the last four diagonals; FindPath
        /// relies on d &lt; 4 meaning straight, and getArround tries them in this order.
        /// </summary>
        private static readonly int[] DX = { 1, -1, 0, 0, 1, 1, -1, -1 };
        private static readonly int[] DY = { 0, 0, 1, -1, 1, -1, 1, -1 };

        /// <summary>
        /// Own copy, so later changes to the source byte array are not seen.
        /// </summary>
        private readonly bool[,] walkable;
        private readonly int rows;
        private readonly int cols;

        public AStar(byte[,] tiles)
        {
            // A null grid gives 0 rows and 0 columns: the loops never touch tiles, and every tile
            // then reads as blocked.
            rows = tiles != null ? tiles.GetLength(0) : 0;
            cols = tiles != null ? tiles.GetLength(1) : 0;
            walkable = new bool[rows, cols];
            for (int y = 0; y < rows; y++)
            {
                for (int x = 0; x < cols; x++)
                {
                    // Only the lowest bit counts: a tile of 3 is walkable, 2 is blocked.
                    walkable[y, x] = (tiles[y, x] & 1) != 0;
                }
            }
        }

        public bool getTileWalkable(int x, int y)
        {
            return x >= 0 && y >= 0 && y < rows && x < cols && walkable[y, x];
        }

        public void setTileWalkable(int x, int y, bool value)
        {
            if (x >= 0 && y >= 0 && y < rows && x < cols)
            {
                walkable[y, x] = value;
            }
        }

        /// <summary>
        /// The tiles from start to end (both in tiles), start left out; empty when end can't be
        /// reached.
        /// </summary>
        public List<Vector2> FindPath(Vector2 start, Vector2 end)
        {
            List<Vector2> path = new List<Vector2>();
            // The casts truncate toward zero, so (2.9, 4.1) becomes tile (2, 4), and -0.5 becomes
            // 0.
            int sx = (int)start.x, sy = (int)start.y, ex = (int)end.x, ey = (int)end.y;
            // Both ends must be walkable, otherwise the result is empty.
            if (!getTileWalkable(ex, ey) || !getTileWalkable(sx, sy))
            {
                return path;
            }
            Dictionary<int, int> cameFrom = new Dictionary<int, int>();
            Dictionary<int, float> cost = new Dictionary<int, float>();
            List<int> open = new List<int>();
            // With cols 100, tile (3, 2) has key 203.
            int startKey = sy * cols + sx, endKey = ey * cols + ex;
            cost[startKey] = 0;
            open.Add(startKey);
            while (open.Count > 0)
            {
                // Linear scan for the lowest cost plus straight-line distance to the end; on a tie
                // the earlier entry stays, and each pick costs time in proportion to the open
                // list's size.
                int best = 0;
                for (int i = 1; i < open.Count; i++)
                {
                    if (cost[open[i]] + Distance(open[i], endKey) < cost[open[best]] + Distance(open[best], endKey))
                    {
                        best = i;
                    }
                }
                int current = open[best];
                open.RemoveAt(best);
                if (current == endKey)
                {
                    // Follows cameFrom back from the end and inserts at the front, so the list
                    // runs start to end with the start tile left out; when start equals end the
                    // loop never runs and the path is empty.
                    for (int key = endKey; key != startKey; key = cameFrom[key])
                    {
                        path.Insert(0, new Vector2(key % cols, key / cols));
                    }
                    return path;
                }
                int cx = current % cols, cy = current / cols;
                for (int d = 0; d < DX.Length; d++)
                {
                    int nx = cx + DX[d], ny = cy + DY[d];
                    // No corner cutting: a diagonal step needs both sides free.
                    if (!getTileWalkable(nx, ny) || !getTileWalkable(nx, cy) || !getTileWalkable(cx, ny))
                    {
                        continue;
                    }
                    int next = ny * cols + nx;
                    // 1.4142 stands in for the diagonal length of a unit square.
                    float newCost = cost[current] + (d < 4 ? 1f : 1.4142f);
                    float oldCost;
                    // A tile is updated whenever a cheaper route to it appears, even one already
                    // taken off the open list, and it is then added back; open.Contains is a
                    // linear scan.
                    if (!cost.TryGetValue(next, out oldCost) || newCost < oldCost)
                    {
                        cost[next] = newCost;
                        cameFrom[next] = current;
                        if (!open.Contains(next))
                        {
                            open.Add(next);
                        }
                    }
                }
            }
            // The open list ran dry without reaching the end, so the end is unreachable and the
            // path is empty.
            return path;
        }

        private float Distance(int a, int b)
        {
            // Euclidean distance between tile centres, recovered from the keys with % and /.
            return Vector2.Distance(new Vector2(a % cols, a / cols), new Vector2(b % cols, b / cols));
        }

        /// <summary>
        /// Whether a straight walk between two world points crosses only walkable tiles.
        /// </summary>
        public bool checkCanGo(float fromX, float fromZ, float toX, float toZ)
        {
            // World x maps to tile x and world z to tile y by scaling with TILE_PER_UNIT.
            Vector2 from = new Vector2(fromX * TILE_PER_UNIT, fromZ * TILE_PER_UNIT);
            Vector2 to = new Vector2(toX * TILE_PER_UNIT, toZ * TILE_PER_UNIT);
            // About two samples per tile: from (0, 0) to (1, 0) in world units the tile distance
            // is 1.607, steps is ceil(3.21) + 1 = 5, and six points are tested, about 0.32 tiles
            // apart.
            int steps = Mathf.CeilToInt(Vector2.Distance(from, to) * 2) + 1;
            for (int i = 0; i <= steps; i++)
            {
                Vector2 p = Vector2.Lerp(from, to, (float)i / steps);
                // Each sample is truncated to a tile, so both end points are checked too.
                if (!getTileWalkable((int)p.x, (int)p.y))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// A walkable tile next to (x, y), null when all eight are blocked.
        /// </summary>
        public Node getArround(int x, int y)
        {
            for (int d = 0; d < DX.Length; d++)
            {
                // Returns the first walkable neighbour in DX/DY order, starting to the right,
                // without the corner check FindPath uses.
                if (getTileWalkable(x + DX[d], y + DY[d]))
                {
                    return new Node(x + DX[d], y + DY[d]);
                }
            }
            return null;
        }

        /// <summary>
        /// The walkable tile nearest to pos (in tiles) within range tiles, null when none.
        /// </summary>
        public Node checkNode(Vector2 pos, int range)
        {
            int px = (int)pos.x, py = (int)pos.y;
            // Rings of growing square radius: r = 0 tests pos itself, so range 0 checks only that
            // tile.
            for (int r = 0; r <= range; r++)
            {
                for (int dy = -r; dy <= r; dy++)
                {
                    for (int dx = -r; dx <= r; dx++)
                    {
                        // Only the ring's border cells pass, scanned from the top row left to
                        // right, so within one ring the smallest dy and then the smallest dx wins,
                        // not the tile nearest by straight-line distance.
                        if ((Mathf.Abs(dx) == r || Mathf.Abs(dy) == r) && getTileWalkable(px + dx, py + dy))
                        {
                            return new Node(px + dx, py + dy);
                        }
                    }
                }
            }
            return null;
        }
    }
}
