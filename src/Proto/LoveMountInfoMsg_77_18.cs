/*
 * Decodes the mount info message, a list of unsigned ids that may be empty. The constructor
 * creates the list, getCode returns the message id, and read fills it with readLoopUInt unless a
 * static XLua bridge replaces the member.
 */
using System;
using System.IO;
using System.Collections.Generic;

namespace Proto
{
    //坐骑信息
    public class LoveMountInfoMsg_77_18 : BaseProto
    {
        public List<UInt32> ids;//_坐骑ids可以是空数组  , 分隔 UInt32

        private static XLua.DelegateBridge _c__Hotfix0_ctor;
        private static XLua.DelegateBridge __Hotfix0_getCode;
        private static XLua.DelegateBridge __Hotfix0_read;

        public LoveMountInfoMsg_77_18()
        {
            // Created up front, so ids is an empty list rather than null if read adds nothing.
            ids = new List<uint>();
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
            // 77 * 256 + 18 = 19730.
            return 77 * 256 + 18;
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
            // The ids are the whole payload; readLoopUInt fills the list this constructor created.
            proto_util.readLoopUInt(msdata, ids);
        }
    }
}
