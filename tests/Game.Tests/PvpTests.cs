using System.Collections.Generic;
using System.IO;
using Assets.Scripts.com.game.module.KingWar;
using com.game.module.CrossTeamDuel;
using com.game.vo;
using PCustomDataType;
using Proto;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// PvP (issue 21): the tournament's replies read into KingWarMode and raise the codes its views
    /// listen for; the live finals ranking's row updates; the request bytes of module 65; cross coins.
    /// </summary>
    [Collection("Game")]
    public class PvpTests
    {
        private static MemoryStream Body(params byte[] bytes)
        {
            return new MemoryStream(bytes);
        }

        [Fact]
        public void AQualifyingRankingPageFillsTheModeAndRaisesCode3()
        {
            // page 1 of 2, own rank 2, one row: rank 1, role 7, "Ab", vip 0, phase 2, score 300
            MemoryStream body = Body(1, 2, 0, 2, 0, 1, 0, 1, 0, 0, 0, 0, 0, 0, 0, 7, 0, 2, (byte)'A', (byte)'b', 0, 2, 0, 0, 1, 44);
            KingWarQualifyRankMsg_65_3 msg = new KingWarQualifyRankMsg_65_3();
            msg.read(body);
            List<int> codes = new List<int>();
            KingWarMode.Instance.dataUpdated += (sender, code) => codes.Add(code);

            KingWarMode.Instance.UpdateCrossRankInfo(msg);

            Assert.Equal(2, KingWarMode.Instance.PrimaryRankInfo.myRank);
            Assert.Equal(2, KingWarMode.Instance.PrimaryRankInfo.pageSum);
            PKwQualifyRank row = KingWarMode.Instance.PrimaryRankInfo.list[0];
            Assert.Equal("Ab", row.name);
            Assert.Equal(2, row.phase);
            Assert.Equal(300u, row.score);
            Assert.Equal(body.Length, body.Position);
            Assert.Contains(KingWarMode.UPDATE_PRIMARY_RANK, codes);
        }

        [Fact]
        public void ALiveRankingUpdateReplacesTheRolesRowOrAddsIt()
        {
            KingWarRealRecordMsg_65_14 all = new KingWarRealRecordMsg_65_14();
            all.list.Add(new PKwFinalRank { roleId = 1, score = 10 });
            KingWarMode.Instance.UpdateFightInfo(all);

            KingWarRecordUpdateMsg_65_15 same = new KingWarRecordUpdateMsg_65_15();
            same.record = new PKwFinalRank { roleId = 1, score = 30 };
            KingWarMode.Instance.UpdateFightInfo(same);
            KingWarRecordUpdateMsg_65_15 other = new KingWarRecordUpdateMsg_65_15();
            other.record = new PKwFinalRank { roleId = 2, score = 5 };
            KingWarMode.Instance.UpdateFightInfo(other);

            Assert.Equal(2, KingWarMode.Instance.FightRankList.Count);
            Assert.Equal(30u, KingWarMode.Instance.FightRankList[0].score);
            Assert.Equal(2ul, KingWarMode.Instance.FightRankList[1].roleId);
        }

        [Fact]
        public void CheeredRolesCountDoubleCharmAndTheResultNamesTheChampion()
        {
            KingWarEncourageInfoMsg_65_17 cheers = new KingWarEncourageInfoMsg_65_17();
            cheers.list.Add(5);
            KingWarMode.Instance.UpdataCheerInfo(cheers);
            KingWarMode.Instance.UpdataCheerInfo(new KingWarUpdateEncourageMsg_65_18 { roleId = 6 });
            Assert.True(KingWarMode.Instance.isDoubleCharm(5));
            Assert.True(KingWarMode.Instance.isDoubleCharm(6));
            Assert.False(KingWarMode.Instance.isDoubleCharm(7));

            KingWarMode.Instance.UpdateFinalResult(new KingWarFinalResultMsg_65_19());
            Assert.Null(KingWarMode.Instance.GetKingWarResultTipsRole());
            KingWarFinalResultMsg_65_19 result = new KingWarFinalResultMsg_65_19();
            result.serverRoles.Add(new PKwRankRole { rank = 1, role = new PKwFinalRole { name = "King" } });
            KingWarMode.Instance.UpdateFinalResult(result);
            Assert.Equal("King", KingWarMode.Instance.TopRole.name);
            Assert.Equal(1, KingWarMode.Instance.GetKingWarResultTipsRole().rank);
        }

        [Fact]
        public void RequestsCarryModuleSubAndTheirArguments()
        {
            Assert.Equal(new byte[] { 65, 13, 2 }, Module_65.write_65_13(2).ToArray());
            Assert.Equal(new byte[] { 65, 5 }, Module_65.write_65_5().ToArray());
            Assert.Equal(new byte[] { 36, 16, 2 }, Module_36.write_36_16(2).ToArray());
            Assert.Equal(new byte[] { 59, 12, 0, 2, 0, 100, 1, 44 }, Module_59.write_59_12(new List<ushort> { 100, 300 }).ToArray());
        }

        [Fact]
        public void CrossCoinsGoToTheRoleAndTellTheShop()
        {
            List<int> codes = new List<int>();
            CrossTeamDuelMode.Instance.dataUpdated += (sender, code) => codes.Add(code);

            CrossTeamDuelMode.Instance.UpdateCTDCoin(75);

            Assert.Equal(75u, MeVo.instance.ctdCoin);
            Assert.Contains((int)CrossTeamDuelMode.MODIFY_DATA_TYPE.CTD_COIN_CHANGE, codes);
        }
    }
}
