/*
 * Decodes the call message: a result code, the acting role's id, a text name and a destination map
 * id. The constructor defaults name to empty, getCode returns the message id, and read fills all
 * four fields in sequence unless a static XLua bridge replaces it.
 */
using System;
using System.IO;

namespace Proto
{
    //uncall接受方在这个消息里返回new地图id，其余协议跟Call一样
    public class LoveCallMsg_77_14 : BaseProto
    {
        /// <summary>
        /// This code is declared UInt32 and read with readUInt, so its reader differs from the
        /// UInt16 codes read by readUShort in most neighbouring messages.
        /// </summary>
        public UInt32 code;//_消息返回码：0:成功 UInt32
        public ulong id;//_操作者的id ulong
        public string name;//_文本 string
        public uint mapid;//_要过去的地图id:0、1、2 //主城、native地图、love地图 uint

        private static XLua.DelegateBridge _c__Hotfix0_ctor;
        private static XLua.DelegateBridge __Hotfix0_getCode;
        private static XLua.DelegateBridge __Hotfix0_read;

        public LoveCallMsg_77_14()
        {
            // The non-null default holds even when the constructor bridge returns early, because
            // it runs first.
            name = string.Empty;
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
            // 77 * 256 + 14 = 19726.
            return 77 * 256 + 14;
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
            code = proto_util.readUInt(msdata);
            id = proto_util.readULong(msdata);
            name = proto_util.readString(msdata);
            // mapid comes last, after name, so it is read only once the string read has moved the
            // stream past name.
            mapid = proto_util.readUInt(msdata);
        }
    }
}
