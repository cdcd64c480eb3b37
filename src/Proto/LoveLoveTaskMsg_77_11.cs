/*
 * Decodes the love task message: an update flag followed by a list of PLoveTask entries. The
 * constructor creates the list, getCode returns the id, and read takes the flag and then hands the
 * remaining data to PLoveTask.readLoop. Each member defers to its static XLua bridge when one is
 * set.
 */
using System.IO;
using System.Collections.Generic;
using PCustomDataType;

namespace Proto
{
    //任务奖励
    public class LoveLoveTaskMsg_77_11 : BaseProto
    {
        /// <summary>
        /// Stays false until read runs, since the constructor does not assign it.
        /// </summary>
        public bool isUpdate;//_是否更新 类型bool 默认false
        public List<PCustomDataType.PLoveTask> list;//_恋爱任务 类型PLoveTask List<PLoveTask>

        private static XLua.DelegateBridge _c__Hotfix0_ctor;
        private static XLua.DelegateBridge __Hotfix0_getCode;
        private static XLua.DelegateBridge __Hotfix0_read;

        public LoveLoveTaskMsg_77_11()
        {
            list = new List<PCustomDataType.PLoveTask>();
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
            // 77 * 256 + 11 = 19723.
            return 77 * 256 + 11;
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
            // The bool must be consumed first, because PLoveTask.readLoop starts at the stream
            // position left after it.
            isUpdate = proto_util.readBool(msdata);
            PCustomDataType.PLoveTask.readLoop(msdata, list);
        }
    }
}
