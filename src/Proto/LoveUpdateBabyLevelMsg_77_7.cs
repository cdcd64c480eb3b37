/*
 * Decodes the baby level update: a UInt32 id, the current level and the current experience.
 * getCode names the message and read fills the three fields in order. A static XLua bridge can
 * replace each member.
 */
using System;
using System.IO;

namespace Proto
{
    //宝宝等级变化
    public class LoveUpdateBabyLevelMsg_77_7 : BaseProto
    {
        public UInt32 id;//_0成功，其他失败 返回10062 UInt32
        /// <summary>
        /// Stored as received; read does not cap it at the documented maximum.
        /// </summary>
        public byte level;//_当前等级 99满级 Byte
        public UInt32 exp;//_当前宝宝经验值（即当前进度条的经验值） UInt32

        private static XLua.DelegateBridge _c__Hotfix0_ctor;
        private static XLua.DelegateBridge __Hotfix0_getCode;
        private static XLua.DelegateBridge __Hotfix0_read;

        public LoveUpdateBabyLevelMsg_77_7()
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
            // 77 * 256 + 7 = 19719.
            return 77 * 256 + 7;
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
            // The required order is id, level, exp, so exp is read last.
            id = proto_util.readUInt(msdata);
            level = proto_util.readUByte(msdata);
            exp = proto_util.readUInt(msdata);
        }
    }
}
