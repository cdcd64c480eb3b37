/*
 * Decodes the reply to a love-words reward claim: a result code and the tier claimed. getCode
 * gives the id and read fills both fields in order. Each member defers to its static XLua bridge
 * when one is set.
 */
using System;
using System.IO;

namespace Proto
{
    //获取情话奖励
    public class LoveGetLoveRewardMsg_77_13 : BaseProto
    {
        /// <summary>
        /// Read with readUInt to match its uint declaration.
        /// </summary>
        public uint code;//_0成功，其他失败 返回10094 UInt32
        public byte id;//_档次1 2 3 byte

        private static XLua.DelegateBridge _c__Hotfix0_ctor;
        private static XLua.DelegateBridge __Hotfix0_getCode;
        private static XLua.DelegateBridge __Hotfix0_read;

        public LoveGetLoveRewardMsg_77_13()
        {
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
            // 77 * 256 + 13 = 19725.
            return 77 * 256 + 13;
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
            // The tier byte follows the code; read does not check it against the documented 1 to
            // 3.
            code = proto_util.readUInt(msdata);
            id = proto_util.readUByte(msdata);
        }
    }
}
