using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
    /// <summary>
    /// The login days' gifts: for each, the days that unlock it and its goods.
    /// </summary>
    public class GiftDaysGiftInfoMsg_29_7 : BaseProto
    {
        public List<PDailyGiftItem> list = new List<PDailyGiftItem>();

        public static int getCode()
        {
            return 7431;
        }

        public void read(MemoryStream msdata)
        {
            PDailyGiftItem.readLoop(msdata, list);
        }
    }
}
