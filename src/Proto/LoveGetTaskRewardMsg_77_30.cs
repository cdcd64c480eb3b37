/*
 * Decodes the task reward reply: a result code plus the list of claimed task ids. The constructor
 * creates the list so that read can fill it, and getCode returns the message id. A static XLua
 * bridge, if set, replaces any of the three members.
 */
using System;
using System.IO;
using System.Collections.Generic;

namespace Proto
{
    //任务奖励
    public class LoveGetTaskRewardMsg_77_30 : BaseProto
    {
        public UInt16 code;//_0成功，其他失败 UInt16
        public List<Byte> taskList;//_已领取的任务列表 List<Byte>

        private static XLua.DelegateBridge _c__Hotfix0_ctor;
        private static XLua.DelegateBridge __Hotfix0_getCode;
        private static XLua.DelegateBridge __Hotfix0_read;

        public LoveGetTaskRewardMsg_77_30()
        {
            // Created before the bridge check, so taskList exists even when the constructor bridge
            // returns early.
            taskList = new List<Byte>();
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
            // 77 * 256 + 30 = 19742, the highest sub-id here.
            return 77 * 256 + 30;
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
            code = proto_util.readUShort(msdata);
            // readLoopUByte is given the existing taskList and cannot replace the field, so the
            // list must already exist.
            proto_util.readLoopUByte(msdata, taskList);
        }
    }
}
