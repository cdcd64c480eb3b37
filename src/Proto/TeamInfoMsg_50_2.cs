using System.IO;
using System.Collections.Generic;

namespace Proto
{
    /// <summary>
    /// The player's team as it now is.
    /// </summary>
    public class TeamInfoMsg_50_2 : BaseProto
    {
        public PCustomDataType.PTeam info = new PCustomDataType.PTeam();

        public static int getCode()
        {
            return 12802;
        }

        public void read(MemoryStream msdata)
        {
            info.read(msdata);
        }
    }
}
