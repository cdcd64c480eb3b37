/*
 * Decodes the progress reward info message, a byte list of tiers already claimed. The constructor
 * creates the list, getCode supplies the id, and read fills it through readLoopUByte. Each member
 * first defers to its static XLua bridge when one is set.
 */
using System;
using System.IO;
using System.Collections.Generic;

namespace Proto
{
    //恋爱进度奖励信息
    public class LoveTaskProgressRewardInfoMsg_77_20 : BaseProto
    {
        public List<Byte> list;//_已领取的档次列表 1 2 3 等 List<Byte>

        private static XLua.DelegateBridge _c__Hotfix0_ctor;
        private static XLua.DelegateBridge __Hotfix0_getCode;
        private static XLua.DelegateBridge __Hotfix0_read;

        public LoveTaskProgressRewardInfoMsg_77_20()
        {
            // Allocated before the bridge check, so the list exists on both constructor paths.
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
            // 77 * 256 + 20 = 19732.
            return 77 * 256 + 20;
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
            // readLoopUByte fills this instance's list in place; read never reassigns the field.
            proto_util.readLoopUByte(msdata, list);
        }
    }
}
