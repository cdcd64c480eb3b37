using System.IO;
using System.Collections.Generic;

namespace Proto
{
    /// <summary>
    /// A new application to the player's team.
    /// </summary>
    public class TeamNewApplyMsg_50_20 : BaseProto
    {
        public PCustomDataType.PTeamApply newApply = new PCustomDataType.PTeamApply();

        public static int getCode()
        {
            return 12820;
        }

        public void read(MemoryStream msdata)
        {
            newApply.read(msdata);
        }
    }
}
