// Draft of tests/Game.Tests/EventTests.cs (issue 20). Not committed: the activity files only come
// into the build once the whole program cycle compiles and the lead's prune lets them in. Move it
// into tests/Game.Tests then (and drop the SentFrames/Receive copies if the lead's helpers hold them).
// ZiFuMode and ZiFuControl are internal (as ZiFuMode is in the first commit): the test needs
// [assembly: InternalsVisibleTo("Game.Tests")] in the game assembly, or the rune tests go.
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Assets.Scripts.com.game.module.ZiFu;
using com.game;
using com.game.module.ShenMoDian;
using com.game.module.test;
using com.net;
using com.net.interfaces;
using Proto;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Activities (issue 20): the rune (zifu) info reply fills ZiFuMode and a log request goes out
    /// as 123_12; an error reply changes nothing; the challenge-god floor reply reaches its mode.
    /// </summary>
    [Collection("Game")]
    public class EventTests
    {
        private static readonly SentFrames socket = new SentFrames();

        static EventTests()
        {
            if (AppNet.main == null)
            {
                AppNet.main = new GameObject("Main").AddComponent<Main>();
            }
            AppNet.gameNet = socket;
        }

        private static void Receive(uint cmd, MemoryStream body)
        {
            byte[] bytes = body.ToArray();
            NetData data = new NetData(bytes.Length + 2);
            data.GetBuffer()[0] = (byte)(cmd >> 8);
            data.GetBuffer()[1] = (byte)cmd;
            System.Array.Copy(bytes, 0, data.GetBuffer(), 2, bytes.Length);
            MethodInfo onNetMsg = typeof(Main).GetMethod("OnNetMsg", BindingFlags.NonPublic | BindingFlags.Instance);
            onNetMsg.Invoke(AppNet.main, new object[] { data });
        }

        private static MemoryStream ZifuInfo(ushort code, byte state)
        {
            MemoryStream s = new MemoryStream();
            s.writeUShort(code); s.writeUShort(3); s.writeUInt(120); s.writeUByte(state);
            s.writeUInt(500); s.writeUInt(800); s.writeUByte(1); s.writeUByte(3); s.writeUByte(0); s.writeUByte(5);
            s.writeUShort(20);
            s.writeUShort(1); s.writeUByte(1); s.writeUByte(0);          // one slot, common, empty state
            s.writeUShort(1); s.writeUInt(100021); s.writeUInt(2); s.writeUByte(1);
            return s;
        }

        [Fact]
        public void RuneInfoReplyFillsTheModeAndALogRequestGoesOut()
        {
            Singleton<ZiFuControl>.Instance.ToString();
            Receive(0x7B01, ZifuInfo(0, 2));
            ZiFuMode mode = Singleton<ZiFuMode>.Instance;
            Assert.Equal(2, mode.zifuInfo.state);
            Assert.True(mode.ShowTips);
            Assert.Equal(100021u, mode.zifuInfo.posList[0].data[0].id);

            socket.frames.Clear();
            Singleton<ZiFuControl>.Instance.requestLog(ZiFuLogType.attack, 1);
            Assert.Equal(new byte[] { 123, 12, 2, 1 }, socket.frames[0]);
        }

        [Fact]
        public void AnErrorReplyLeavesTheRuneStateAsItWas()
        {
            Singleton<ZiFuControl>.Instance.ToString();
            Receive(0x7B01, ZifuInfo(0, 1));
            Receive(0x7B01, ZifuInfo(5, 2));
            Assert.Equal(1, Singleton<ZiFuMode>.Instance.zifuInfo.state);
        }

        [Fact]
        public void ChallengeGodFloorReplyReachesItsModeAndBuyingATrySendsIt()
        {
            Singleton<ShenMoDianControl>.Instance.ToString();
            int code = 0;
            Singleton<ShenMoDianMode>.Instance.dataUpdated += (sender, c) => code = c;
            MemoryStream s = new MemoryStream();
            s.writeUShort(3); s.writeUInt(5); s.writeUInt(250); s.writeUInt(12); s.writeUByte(1); s.writeUByte(5);
            s.writeUShort(0); s.writeUShort(0);
            Receive(0x4001, s);
            Assert.Equal(ShenMoDianMode.UPDATE_INFO, code);
            Assert.Equal(3, Singleton<ShenMoDianMode>.Instance.infoMsg.layer);
            Assert.Equal(5u, Singleton<ShenMoDianMode>.Instance.infoMsg.curLayer);

            socket.frames.Clear();
            Singleton<ShenMoDianMode>.Instance.BuyNum();
            Assert.Equal(new byte[] { 64, 3 }, socket.frames[0]);
        }
    }
}
