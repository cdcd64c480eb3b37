/*
 * Decodes a message carrying a list of byte values for love-words intimacy. The constructor
 * creates the list, getCode returns the id, and read fills the list from the stream. Each member
 * first defers to its static XLua bridge when one is set.
 */
using System;
using System.IO;
using System.Collections.Generic;

namespace Proto
{
    //情话亲密度
    public class LoveLoveIntimateMsg_77_12 : BaseProto
    {
        public List<Byte> list;//_1~3 byte List<Byte>

        private static XLua.DelegateBridge _c__Hotfix0_ctor;
        private static XLua.DelegateBridge __Hotfix0_getCode;
        private static XLua.DelegateBridge __Hotfix0_read;

        public LoveLoveIntimateMsg_77_12()
        {
            // Allocated ahead of the bridge check, so read always has a list to fill.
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
            // The whole payload is this one byte list; nothing is read before or after it.
            proto_util.readLoopUByte(msdata, list);
        }
    }
}
