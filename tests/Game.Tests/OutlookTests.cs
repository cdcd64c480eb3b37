using System.IO;
using Proto;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Appearance, companions and pets (issue 14): the formation and wardrobe records as the
    /// server sends them, and the rules the formation screen rests on.
    /// </summary>
    [Collection("Game")]
    public class OutlookTests
    {
        // A 38_8 body: sets of (set, leader, assistants (position, companion)).
        private static TrumpSetInfoMsg_38_8 Sets(params uint[][] sets)
        {
            MemoryStream ms = new MemoryStream();
            ms.writeUShort((ushort)sets.Length);
            foreach (uint[] s in sets)
            {
                ms.writeUByte((byte)s[0]);
                ms.writeUInt(s[1]);
                ms.writeUShort((ushort)((s.Length - 2) / 2));
                for (int i = 2; i < s.Length; i += 2)
                {
                    ms.writeUInt(s[i]);
                    ms.writeUInt(s[i + 1]);
                }
            }
            ms.Position = 0;
            TrumpSetInfoMsg_38_8 msg = new TrumpSetInfoMsg_38_8();
            msg.read(ms);
            return msg;
        }

        [Fact]
        public void AFormationReplyReplacesItsSetAndKeepsTheOthers()
        {
            LingBaoGroupMode mode = new LingBaoGroupMode();
            mode.setGroupData(Sets(new uint[] { 1, 11, 1, 12 }, new uint[] { 2, 21 }));
            mode.setGroupData(Sets(new uint[] { 1, 13, 1, 14, 2, 15 }));

            Assert.Equal(13u, mode.GetGroupData(TRUMP_GROUP_TYPE.First).mainId);
            Assert.Equal(2, mode.GetGroupData(TRUMP_GROUP_TYPE.First).assistList.Count);
            Assert.Equal(21u, mode.GetGroupData(TRUMP_GROUP_TYPE.Second).mainId);
            Assert.True(mode.CheckIsInBattle(13, TRUMP_GROUP_TYPE.First));
            Assert.True(mode.CheckIsInBattle(15, TRUMP_GROUP_TYPE.First));
            Assert.False(mode.CheckIsInBattle(11, TRUMP_GROUP_TYPE.First));
            Assert.False(mode.CheckIsInBattle(13, TRUMP_GROUP_TYPE.ZiFuAttack));
            Assert.Null(mode.GetGroupData(TRUMP_GROUP_TYPE.ZiFuAttack));
        }
    }
}
