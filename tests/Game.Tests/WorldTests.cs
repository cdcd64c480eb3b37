using System.Collections.Generic;
using com.game.module.hud;
using Com.Game.Module.Build;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Map, movement, characters, NPCs, tasks, story and guide (issue 11): the rules auto-walk
    /// rests on (path finding on a map's tiles) and the widgets over the figures.
    /// </summary>
    [Collection("Game")]
    public class WorldTests
    {
        // 1 = walkable (bit 1), 0 = blocked; rows are y, columns x.
        private static AStar Grid(params string[] rows)
        {
            byte[,] tiles = new byte[rows.Length, rows[0].Length];
            for (int y = 0; y < rows.Length; y++)
            {
                for (int x = 0; x < rows[y].Length; x++)
                {
                    tiles[y, x] = (byte)(rows[y][x] == '1' ? 9 : 0);
                }
            }
            return new AStar(tiles);
        }

        [Fact]
        public void PathGoesAroundAWallAndEndsOnTheTarget()
        {
            AStar astar = Grid(
                "11111",
                "10001",
                "10101",
                "11111");
            List<Vector2> path = astar.FindPath(new Vector2(2, 2), new Vector2(2, 0));

            Assert.Equal(new Vector2(2, 0), path[path.Count - 1]);
            foreach (Vector2 step in path)
            {
                Assert.True(astar.getTileWalkable((int)step.x, (int)step.y));
            }
            Assert.DoesNotContain(new Vector2(2, 2), path);
        }

        [Fact]
        public void NoPathToABlockedOrWalledOffTile()
        {
            AStar astar = Grid(
                "110",
                "100",
                "001");

            Assert.Empty(astar.FindPath(new Vector2(0, 0), new Vector2(2, 2)));
            Assert.Empty(astar.FindPath(new Vector2(0, 0), new Vector2(2, 0)));
            Assert.Empty(astar.FindPath(new Vector2(0, 0), new Vector2(9, 9)));
        }

        [Fact]
        public void ABarrierClosesTheWayAndOpeningItGivesItBack()
        {
            AStar astar = Grid(
                "111",
                "010",
                "111");

            astar.setTileWalkable(1, 1, false);
            Assert.Empty(astar.FindPath(new Vector2(0, 0), new Vector2(0, 2)));
            Assert.False(astar.checkCanGo(0, 0, 0, 2 / 1.6070609f));

            astar.setTileWalkable(1, 1, true);
            Assert.NotEmpty(astar.FindPath(new Vector2(0, 0), new Vector2(0, 2)));
        }

        [Fact]
        public void NoCornerCuttingBetweenTwoBlockedTiles()
        {
            AStar astar = Grid(
                "10",
                "01");

            Assert.Empty(astar.FindPath(new Vector2(0, 0), new Vector2(1, 1)));
        }

        [Fact]
        public void ANearbyFreeTileIsFoundForAFigureOnABlockedOne()
        {
            AStar astar = Grid(
                "000",
                "000",
                "001");

            Node node = astar.checkNode(new Vector2(0, 0), 2);
            Assert.Equal(2, node.x);
            Assert.Equal(2, node.y);
            Assert.Null(astar.checkNode(new Vector2(0, 0), 1));
            Assert.Null(Grid("0").getArround(0, 0));
        }

        [Fact]
        public void HudKindsAreClonedFromTheHudLayoutAndFollowTheirFigure()
        {
            GameObject figure = new GameObject("400_1");
            figure.transform.position = new Vector3(3, 0, 4);

            GameObject bubble = HudView.Instance.AddItem("msg", figure.transform, HudView.Type.Monster, 18, new Vector3(0, 2, 0));
            GameObject name = HudView.Instance.AddItem("Wolf", figure.transform, HudView.Type.Npc, 18);
            EngineLoop.RunFrame(0.02f);

            Assert.NotNull(bubble.transform.Find("msg").GetComponent<UILabel>());
            Assert.NotNull(bubble.transform.Find("gantanhao"));
            Assert.Equal(new Vector3(3, 2, 4), bubble.transform.position);
            Assert.Equal("Wolf", name.GetComponent<UILabel>().text);
            Assert.Equal(figure.transform.position, name.transform.position);
        }
    }
}
