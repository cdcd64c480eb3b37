/*
 * Decodes the love-words task reward message, a byte list of claimed tiers. getCode names the
 * message, the constructor prepares the list, and read fills it through readLoopUByte. A static
 * XLua bridge can replace each member.
 */
using System;
using System.IO;
using System.Collections.Generic;

namespace Proto
{
    //情话任务奖励
    public class LoveLoveRewardMsg_77_12 : BaseProto
    {
        public List<Byte> list;//_已领取 1~3 的数组 byte List<Byte>

        private static XLua.DelegateBridge _c__Hotfix0_ctor;
        private static XLua.DelegateBridge __Hotfix0_getCode;
        private static XLua.DelegateBridge __Hotfix0_read;

        public LoveLoveRewardMsg_77_12()
        {
            // This runs before the bridge check, so the constructor never leaves list null.
            list = new List<Byte>();
#region Hotfix
            if (_c__Hotfix0_ctor != null)
            {
                _c__Hotfix0_ctor.__Gen_Delegate_Imp13(this);
                return;
            }
#endregion
        }

        public static int getCode()
        {
            #region Hotfix
            if (__Hotfix0_getCode != null)
            {
                return __Hotfix0_getCode.__Gen_Delegate_Imp22();
            }
#endregion
            // 77 * 256 + 12 = 19724.
            return 77 * 256 + 12;
        }

        public void read(MemoryStream msdata)
        {
            #region Hotfix
            if (__Hotfix0_read != null)
            {
                __Hotfix0_read.__Gen_Delegate_Imp21(this, msdata);
                return;
            }
#endregion
            // Tier values are stored as received, with no range check against 1 to 3.
            proto_util.readLoopUByte(msdata, list);
        }
    }
}
