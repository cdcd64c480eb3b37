/*
 * Decodes the reply to feeding the baby: a result code, the food item id and an experience-gain
 * type. read takes them in order and getCode names the message. A static XLua bridge, when set,
 * replaces the matching member.
 */
using System;
using System.IO;

namespace Proto
{
    //宝宝喂食
    public class LoveFeedBabyMsg_77_8 : BaseProto
    {
        public UInt16 code;//_0成功，其他失败 UInt16
        public UInt32 id;//_喂的食物道具id UInt32
        /// <summary>
        /// Only the values 1 and 2 are described; read stores whatever byte arrives without
        /// checking it.
        /// </summary>
        public byte type;//_1增加1%经验值 2增加10%经验值 byte

        private static XLua.DelegateBridge _c__Hotfix0_ctor;
        private static XLua.DelegateBridge __Hotfix0_getCode;
        private static XLua.DelegateBridge __Hotfix0_read;

        public LoveFeedBabyMsg_77_8()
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
            // 77 * 256 + 8 = 19720.
            return 77 * 256 + 8;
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
            // The read order is code, id, type, and the sender must match it.
            code = proto_util.readUShort(msdata);
            id = proto_util.readUInt(msdata);
            type = proto_util.readUByte(msdata);
        }
    }
}
