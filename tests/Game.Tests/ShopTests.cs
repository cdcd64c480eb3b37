// Draft of tests/Game.Tests/ShopTests.cs (issue 16). Not committed: the Mall/Auction files only
// come into the build once the lead's prune lets them in (they rest on Proto_15, PGoodsSimple and
// PKeyValue, which the csproj left out). Move it into tests/Game.Tests when they are in.
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Assets.Scripts.com.game.module.Auction;
using com.game;
using com.game.module.Mall;
using com.game.module.test;
using com.net;
using com.net.interfaces;
using Proto;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Shops, payments and gifts (issue 16): a mall page's reply fills the mall's mode and a buy
    /// goes out as 15_1; the auction house's replies reach it at module 71's numbers; the rules
    /// the mall rests on (an error reply changes nothing, limited goods count down, a page held
    /// is not asked for again).
    /// </summary>
    [Collection("Game")]
    public class ShopTests
    {
        private static readonly SentFrames socket = new SentFrames();

        static ShopTests()
        {
            // Main is only made (not started) so that the controls can register their handlers.
            if (AppNet.main == null)
            {
                AppNet.main = new GameObject("Main").AddComponent<Main>();
            }
            AppNet.gameNet = socket;
        }

        // A reply frame as the socket hands it on: the cmd (module*256+sub, high byte first), then the body.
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

        private static void WriteGoods(MemoryStream s, uint id, uint goodsId, uint price, uint count, uint sum)
        {
            s.writeUInt(id); s.writeString("goods" + id); s.writeString("");
            s.writeUShort(1); s.writeUInt(goodsId); s.writeUInt(1); s.writeUByte(0);
            s.writeUByte(1); s.writeUInt(price); s.writeUInt(price); s.writeUInt(count); s.writeUInt(sum);
            s.writeUByte(0); s.writeUInt(0); s.writeUByte(0); s.writeUByte(1); s.writeUShort(1); s.writeUByte(0);
            s.writeUInt(0); s.writeUInt(0); s.writeUInt(0);
        }

        private static MemoryStream MallPage(byte page)
        {
            MemoryStream s = new MemoryStream();
            s.writeUByte(page);
            s.writeUShort(1); s.writeUByte(1); s.writeString("Hot");
            s.writeUShort(2);
            WriteGoods(s, 1, 100001, 10, 0, 0);
            WriteGoods(s, 2, 100002, 50, 3, 3);
            return s;
        }

        [Fact]
        public void AMallPageReplyFillsTheModeAndABuyGoesOutAs15_1()
        {
            MallControl control = Singleton<MallControl>.Instance;
            Receive(15 * 256 + 2, MallPage(1));

            MallMode mode = Singleton<MallMode>.Instance;
            Assert.Equal(2, mode.getListPlimitgoods(1, 1).Count);
            Assert.Equal(50u, mode.GetPLimitgoods(1, 100002).price);
            Assert.Equal("Hot", mode.GetListSubTypeInfo(1)[0].name);

            socket.frames.Clear();
            mode.ApplyBuyGoods(1, 2, 1);
            Assert.Equal(new byte[] { 15, 1, 1, 0, 0, 0, 2, 0, 0, 0, 1 }, socket.frames[0]);
        }

        [Fact]
        public void LimitedGoodsCountDownAndAFailedBuyChangesNothing()
        {
            Singleton<MallControl>.Instance.ToString();
            Receive(15 * 256 + 2, MallPage(1));
            MallMode mode = Singleton<MallMode>.Instance;

            MemoryStream failed = new MemoryStream();
            failed.writeUShort(4); failed.writeUByte(1); failed.writeUInt(2); failed.writeUInt(1); failed.writeBool(false);
            Receive(15 * 256 + 1, failed);
            Assert.Equal(3u, mode.GetLimitGoods(1, 2).count);

            MemoryStream bought = new MemoryStream();
            bought.writeUShort(0); bought.writeUByte(1); bought.writeUInt(2); bought.writeUInt(1); bought.writeBool(false);
            Receive(15 * 256 + 1, bought);
            Assert.Equal(2u, mode.GetLimitGoods(1, 2).count);

            // Goods with no limit (sum 0) keep their count.
            bought = new MemoryStream();
            bought.writeUShort(0); bought.writeUByte(1); bought.writeUInt(1); bought.writeUInt(1); bought.writeBool(false);
            Receive(15 * 256 + 1, bought);
            Assert.Equal(0u, mode.GetLimitGoods(1, 1).count);
        }

        [Fact]
        public void APageHeldIsNotAskedForAgainUnlessForced()
        {
            Singleton<MallControl>.Instance.ToString();
            Receive(15 * 256 + 2, MallPage(1));
            socket.frames.Clear();

            Singleton<MallMode>.Instance.ApplyLimitInfo(1, false);
            Assert.Empty(socket.frames);
            Singleton<MallMode>.Instance.ApplyLimitInfo(1, true);
            Assert.Equal(new byte[] { 15, 2, 1 }, socket.frames[0]);
        }

        [Fact]
        public void AuctionRepliesReachTheAuctionHouseAtModule71()
        {
            Singleton<AuctionControl>.Instance.ToString();
            MemoryStream page = new MemoryStream();
            page.writeUByte(1); page.writeUByte(2);
            page.writeUShort(1);
            page.writeUInt(7); page.writeUInt(100001); page.writeUInt(5); page.writeUInt(30);
            page.writeUInt(0); page.writeUByte(1); page.writeBool(false); page.writeUInt(2);
            Receive(71 * 256 + 1, page);

            AuctionMode mode = Singleton<AuctionMode>.Instance;
            Assert.Equal(2, mode.pageSum);
            Assert.Equal(30u, mode.listAuction[0].price);

            MemoryStream limit = new MemoryStream();
            limit.writeUInt(5000);
            Receive(71 * 256 + 22, limit);
            Assert.Equal(5000u, mode.BuyLimit);
        }
    }
}
