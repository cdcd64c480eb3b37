/*
 * Decodes a received call message holding the acting role's id and a name. The constructor sets
 * name to empty, getCode returns the id, and read fills id and then name unless a static XLua
 * bridge replaces it.
 */
using System;
using System.IO;

namespace Proto
{
    //Call接收消息
    public class LoveRecommendMsg_77_16 : BaseProto
    {
        public ulong id;//_操作者的id ulong
        public string name;//_恋人的名字 String

        private static XLua.DelegateBridge _c__Hotfix0_ctor;
        private static XLua.DelegateBridge __Hotfix0_getCode;
        private static XLua.DelegateBridge __Hotfix0_read;

        public LoveRecommendMsg_77_16()
        {
            // Set ahead of the bridge check, so name is non-null even if the bridge returns early.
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
            // 77 * 256 + 16 = 19728.
            return 77 * 256 + 16;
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
            // id precedes name in the stream.
            id = proto_util.readULong(msdata);
            name = proto_util.readString(msdata);
        }
    }
}
