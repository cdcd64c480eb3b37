/*
 * Decodes the reply to an intimacy reward claim: a result code and the reward tier. getCode
 * returns the id, and read fills code and then id unless a static XLua bridge replaces it.
 */
using System;
using System.IO;

namespace Proto
{
    //获取亲密度奖励
    public class LoveGetLoveIntimateMsg_77_13 : BaseProto
    {
        /// <summary>
        /// Declared uint and read with readUInt, unlike the UInt16 codes that several sibling
        /// messages read with readUShort.
        /// </summary>
        public uint code;//_0成功，其他失败 返回 10093 UInt32
        public byte id;//_奖励档 byte

        private static XLua.DelegateBridge _c__Hotfix0_ctor;
        private static XLua.DelegateBridge __Hotfix0_getCode;
        private static XLua.DelegateBridge __Hotfix0_read;

        public LoveGetLoveIntimateMsg_77_13()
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
            // read takes the code first, then the tier byte.
            code = proto_util.readUInt(msdata);
            id = proto_util.readUByte(msdata);
        }
    }
}
