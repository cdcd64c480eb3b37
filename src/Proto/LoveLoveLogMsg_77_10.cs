/*
 * Decodes the love log message, which is a list of PLoveLog entries. The constructor creates the
 * list, getCode supplies the id, and read lets PLoveLog.readLoop parse the entries into that list
 * unless a static XLua bridge replaces the member.
 */
using System.IO;
using System.Collections.Generic;
using PCustomDataType;

namespace Proto
{
    //恋爱日志
    public class LoveLoveLogMsg_77_10 : BaseProto
    {
        public List<PCustomDataType.PLoveLog> list;//_恋爱日志 类型PLoveLog List<PLoveLog>

        private static XLua.DelegateBridge _c__Hotfix0_ctor;
        private static XLua.DelegateBridge __Hotfix0_getCode;
        private static XLua.DelegateBridge __Hotfix0_read;

        public LoveLoveLogMsg_77_10()
        {
            // This list must exist before read, because readLoop is handed it to fill.
            list = new List<PCustomDataType.PLoveLog>();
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
            // 77 * 256 + 10 = 19722.
            return 77 * 256 + 10;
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
            // Per-entry parsing lives in PLoveLog.readLoop; this message adds no fields of its
            // own.
            PCustomDataType.PLoveLog.readLoop(msdata, list);
        }
    }
}
