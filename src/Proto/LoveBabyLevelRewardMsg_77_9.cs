/*
 * Decodes the reply to a baby level-reward claim: a result code, the reward id and the level
 * claimed. getCode returns the id for this reply, and read pulls the three fields in order. Any of
 * the three static bridges, when assigned, replaces the matching built-in body.
 */
using System;
using System.IO;

namespace Proto
{
    //等级礼包协议
    public class LoveBabyLevelRewardMsg_77_9 : BaseProto
    {
        public UInt16 code;//_0成功，其他失败 UInt16
        public UInt32 id;//_对应宝宝等级等级奖励id UInt32
        public byte level;//_领取的宝宝等级 Byte

        private static XLua.DelegateBridge _c__Hotfix0_ctor;
        private static XLua.DelegateBridge __Hotfix0_getCode;
        private static XLua.DelegateBridge __Hotfix0_read;

        public LoveBabyLevelRewardMsg_77_9()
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
            // 77 * 256 + 9 = 19721; the sub-id fits the low byte only while it stays below 256.
            return 77 * 256 + 9;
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
            // The order is code, id, level. A change on the sending side must be mirrored here, or
            // every later field shifts.
            code = proto_util.readUShort(msdata);
            id = proto_util.readUInt(msdata);
            level = proto_util.readUByte(msdata);
        }
    }
}
