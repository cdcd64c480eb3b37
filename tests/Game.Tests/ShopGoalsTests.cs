using System.Collections.Generic;
using System.IO;
using com.game.module.DailyGoal;
using com.game.module.GiftLuckyRoulette;
using com.game.module.test;
using PCustomDataType;
using Proto;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Daily and growth goals, the lucky roulette and the red packet rooms (issue 16, second half):
    /// the replies as the server writes them, read by their messages into the modes, and the
    /// rules the views rest on.
    /// </summary>
    [Collection("Game")]
    public class ShopGoalsTests
    {
        private static MemoryStream Frame(params object[] fields)
        {
            MemoryStream ms = new MemoryStream();
            foreach (object f in fields)
            {
                if (f is byte b) ms.writeUByte(b);
                else if (f is ushort s) ms.writeUShort(s);
                else if (f is uint u) ms.writeUInt(u);
                else if (f is ulong l) ms.writeULong(l);
                else if (f is string str) ms.writeString(str);
            }
            ms.Position = 0;
            return ms;
        }

        [Fact]
        public void GrowthGoalsArriveThenAnUpdateReplacesTheGoalWithItsId()
        {
            DailyGoalMode mode = new DailyGoalMode();
            List<int> codes = new List<int>();
            mode.dataUpdated += (sender, code) => codes.Add(code);

            GrowTaskInfoMsg_48_1 info = new GrowTaskInfoMsg_48_1();
            info.read(Frame((ushort)2, 1u, (byte)1, 3u, 2u, (byte)0, 1u));
            mode.UpdateGrowInfo(info.taskList);
            GrowTaskUpdateMsg_48_2 update = new GrowTaskUpdateMsg_48_2();
            update.read(Frame((ushort)2, 1u, (byte)2, 3u, 5u, (byte)0, 0u));
            mode.UpdateGrowTask(update.updateList);

            Assert.Equal(new[] { 1u, 2u, 5u }, mode.growTaskList.ConvertAll(t => t.id));
            Assert.Equal(2, mode.growTaskList[0].state);
            Assert.Equal(new[] { (int)DailyGoalMode.DataUpdateType.GROW_TAST, (int)DailyGoalMode.DataUpdateType.GROW_TAST }, codes);
        }

        [Fact]
        public void DailyGoalTipsShowOnlyWhileAGoalWaitsToBeClaimed()
        {
            DailyGoalMode mode = new DailyGoalMode();
            Assert.False(mode.ShowTipsDaily);
            Assert.Null(mode.GetPDailyGoal(17));

            mode.UpdateInfo(new List<PDailyGoal> { new PDailyGoal { id = 17, state = 1 }, new PDailyGoal { id = 3, state = 2 } });
            Assert.True(mode.ShowTipsDaily);
            Assert.Equal(1, mode.GetPDailyGoal(17).state);

            mode.GetPDailyGoal(17).state = 2;
            Assert.False(mode.ShowTipsDaily);
        }

        [Fact]
        public void ARouletteDrawSpendsAFreeSpinFirstAndTheWheelTurnsToItsPrize()
        {
            GiftLuckyRouletteMode mode = new GiftLuckyRouletteMode();
            PLuckyRoulette wheel = new PLuckyRoulette { id = 1, free = 1, count = 3 };
            wheel.reward.Add(new PGoodsSimple { id = 100002, count = 1 });
            wheel.reward.Add(new PGoodsSimple { id = 100001, count = 2 });
            mode.infoList.Add(wheel);
            mode.currRouletteVO = wheel;
            List<int> codes = new List<int>();
            mode.dataUpdatedWithParam += (sender, code, param) => codes.Add(code);

            GiftLuckyRouletteOpenMsg_29_36 draw = new GiftLuckyRouletteOpenMsg_29_36();
            draw.read(Frame(1u, 100001u, 2u, 100001u, 2u));
            mode.UpdateOpen(draw);

            Assert.Equal(0u, wheel.free);
            Assert.Equal(3u, wheel.count);
            Assert.Equal(new[] { 1002, 1003 }, codes);
            GiftLuckyRouletteOpenMsg_29_36 next = mode.GetNextReward();
            Assert.Same(draw, next);
            Assert.Equal(1, mode.getRewardIndexById(wheel, next.goodsid, next.num));
            Assert.Equal(0, mode.getRewardIndexById(wheel, 999, 1));
        }

        [Fact]
        public void TheRouletteLogKeepsTheLastTwelveDrawsNewestFirst()
        {
            GiftLuckyRouletteMode mode = new GiftLuckyRouletteMode();
            mode.AddLog("Hero", 100001, 1);
            Assert.Empty(mode.dicLog);

            mode.currRouletteVO = new PLuckyRoulette { id = 4 };
            for (uint i = 1; i <= 13; i++)
            {
                mode.AddLog("Hero", 100001, i);
            }
            List<PLuckyRouletteLog> log = mode.dicLog[4];
            Assert.Equal(12, log.Count);
            Assert.Equal(13u, log[0].num);
            Assert.Equal(2u, log[11].num);
        }

        [Fact]
        public void JoiningARoomPutsThePlayerInItAndQuittingTakesHimOut()
        {
            com.game.module.RedPacketReplay.RedPacketReplayMode mode = new com.game.module.RedPacketReplay.RedPacketReplayMode();
            Assert.False(mode.IsInRoom());

            ChainJoinRoomMsg_91_4 join = new ChainJoinRoomMsg_91_4();
            join.read(Frame((ushort)0, (ushort)7, (ushort)1, 1001ul, (byte)0));
            mode.UpdateRoomPlayers(join.roomId, join.list);
            ChainUpdateStateMsg_91_6 ready = new ChainUpdateStateMsg_91_6();
            ready.read(Frame((ushort)0, 1001ul, (byte)1));
            mode.UpdatePlayerState(ready.roleId, ready.state);

            Assert.True(mode.IsInRoom());
            Assert.Equal(1, mode.Players[0].state);
            mode.QuitSuccess();
            Assert.False(mode.IsInRoom());
            Assert.Empty(mode.Players);
        }
    }
}
