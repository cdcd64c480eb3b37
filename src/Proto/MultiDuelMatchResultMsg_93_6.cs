/*
 * Decodes the incoming match: read fills left first and then right from the same stream, each
 * through PMdMatchPlayer.readLoop. The two lists must arrive in that order, and swapping the calls
 * would swap the teams.
 */
using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
    /// <summary>The two teams matched: the player's side and the other.</summary>
    public class MultiDuelMatchResultMsg_93_6 : BaseProto
    {
        public List<PMdMatchPlayer> left = new List<PMdMatchPlayer>();
        public List<PMdMatchPlayer> right = new List<PMdMatchPlayer>();

        public static int getCode()
        {
            // 93 * 256 + 6 = 23814.
            return 23814;
        }

        public void read(MemoryStream msdata)
        {
            PMdMatchPlayer.readLoop(msdata, left);
            PMdMatchPlayer.readLoop(msdata, right);
        }
    }
}
