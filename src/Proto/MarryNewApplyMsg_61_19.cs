using System.IO;
using System.Collections.Generic;

namespace Proto
{
    /// <summary>
    /// New applications to come to the player's wedding.
    /// </summary>
    public class MarryNewApplyMsg_61_19 : BaseProto
    {
        public List<PCustomDataType.PMarryPray> newList = new List<PCustomDataType.PMarryPray>();

        public static int getCode()
        {
            return 15635;
        }

        public void read(MemoryStream msdata)
        {
            PCustomDataType.PMarryPray.readLoop(msdata, newList);
        }
    }
}
