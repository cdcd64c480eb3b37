using System.Collections.Generic;
using System.IO;
using Assets.Scripts.com.game.consts;
using com.game;
using com.game.module.test;
using com.net;
using Proto;
using UnityEngine;
using Xunit;
using static GameFixture;

namespace Game.Tests
{
    /// <summary>
    /// The role's growth screens (issue 13, second helper): the constellation hub with its soul and
    /// elixir tabs, filled by what the server pushes at entry.
    /// </summary>
    [Collection("Game")]
    public class RoleGrowthTests
    {
        private static void Souls(byte repos, params uint[] idSoulLvl)
        {
            Receive(81, 1, ms =>
            {
                proto_util.writeUByte(ms, repos);
                proto_util.writeShort(ms, (short)(idSoulLvl.Length / 3));
                for (int i = 0; i < idSoulLvl.Length; i += 3)
                {
                    proto_util.writeUInt(ms, idSoulLvl[i]);
                    proto_util.writeUInt(ms, idSoulLvl[i + 1]);
                    proto_util.writeUByte(ms, (byte)idSoulLvl[i + 2]);
                    proto_util.writeUInt(ms, 0);
                    proto_util.writeUByte(ms, (byte)(i / 3 + 1));
                }
            });
        }

        [Fact]
        public void TheMainScreensSoulIconOpensTheHubOnItsSoulTabWithThePushedSoulsAndTheElixirTabShowsTheirFightPoint()
        {
            if (AppNet.main == null)
            {
                new GameObject("Main").AddComponent<Main>();
            }
            SentFrames socket = new SentFrames();
            var net = AppNet.gameNet;
            AppNet.gameNet = socket;
            // the weapon's body slot (pos 1), as the server sends it at entry
            Receive(14, 2, ms =>
            {
                proto_util.writeShort(ms, 1);
                proto_util.writeUByte(ms, 1); proto_util.writeUShort(ms, 5); proto_util.writeUByte(ms, 0); proto_util.writeUByte(ms, 0);
                proto_util.writeUInt(ms, 0); proto_util.writeUByte(ms, 0); proto_util.writeUByte(ms, 0); proto_util.writeUInt(ms, 0);
                proto_util.writeShort(ms, 0); proto_util.writeShort(ms, 0); proto_util.writeShort(ms, 0);
            });
            // souls in the bag (1001 Lv.1, 1002 Lv.2) and one on the weapon's first hole (Lv.2); elixirs' fight point
            Souls(0, 1, 1001, 1, 2, 1002, 2);
            Souls(1, 3, 1001, 2);
            Receive(39, 1, ms => { proto_util.writeUInt(ms, 1200); proto_util.writeShort(ms, 0); });

            UIGuideConst.openByUIGuideID(177);
            Player.Run(3);
            Transform hub = Singleton<ConstellationMainView>.Instance.gameObject.transform;
            Assert.True(hub.Find("function/ckb_soul").GetComponent<UIToggle>().value);
            Assert.Equal("Lv.2", Text(hub, "Soul/left/souls/0/icon/lv"));
            Assert.Equal("Lv.2", Text(hub.Find("Soul/right/grid").GetChild(0), "icon/lv"));
            Assert.Equal("Lv.1", Text(hub.Find("Soul/right/grid").GetChild(1), "icon/lv"));
            Assert.Equal("1/20", Text(hub, "Soul/right/page/lab_page"));

            Player.Click(hub.Find("function/ckb_Medicine").gameObject);
            Player.Run(2);
            Assert.True(hub.Find("Medicine").gameObject.activeSelf);
            Assert.EndsWith("1200", Text(hub, "Medicine/right/txt1"));

            Singleton<ConstellationMainView>.Instance.CloseView();
            Receive(81, 2, ms => { proto_util.writeUByte(ms, 0); proto_util.writeShort(ms, 2); proto_util.writeUInt(ms, 1); proto_util.writeUInt(ms, 2); });
            Receive(81, 2, ms => { proto_util.writeUByte(ms, 1); proto_util.writeShort(ms, 1); proto_util.writeUInt(ms, 3); });
            AppNet.gameNet = net;
        }
    }
}
