using com.game.data;

namespace com.game
{
	/// <summary>
	/// The walkable tiles of a map phase as path nodes: a tile with value 0 is blocked and has
	/// no node. x is the column and y the row.
	/// </summary>
	public class Grid
	{
		public class Node
		{
			public int x;
			public int y;
		}

		private readonly Node[,] nodes;

		public Grid(MapDataVo vo)
		{
			nodes = new Node[vo.tileRow, vo.tileCol];
			for (int y = 0; y < vo.tileRow; y++)
			{
				for (int x = 0; x < vo.tileCol; x++)
				{
					if (vo.tiles[y, x] != 0)
					{
						nodes[y, x] = new Node { x = x, y = y };
					}
				}
			}
		}

		public Node getNode(int x, int y)
		{
			if (x < 0 || y < 0 || y >= nodes.GetLength(0) || x >= nodes.GetLength(1))
			{
				return null;
			}
			return nodes[y, x];
		}
	}
}
