/*
 * Decodes a dungeon-related result that carries one pass flag. getCode returns the id and read
 * stores the flag, and each defers to its static XLua bridge when one is present.
 */
using System;
using System.IO;

namespace Proto
{
    //地下城申请结果提示
    public class LoveDungeonInfoMsg_77_23 : BaseProto
    {
        /// <summary>
        /// The flag is held as a byte and read with readUByte, not readBool, so callers test it as
        /// a number.
        /// </summary>
        public byte isPass;//_是否通关 true通关 Byte

        private static XLua.DelegateBridge _c__Hotfix0_ctor;
        private static XLua.DelegateBridge __Hotfix0_getCode;
        private static XLua.DelegateBridge __Hotfix0_read;

        public LoveDungeonInfoMsg_77_23()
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
            // 77 * 256 + 23 = 19735.
            return 77 * 256 + 23;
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
            isPass = proto_util.readUByte(msdata);
        }
    }
}
