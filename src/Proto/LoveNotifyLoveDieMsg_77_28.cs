/*
 * Decodes a notice carrying the id of the map where the partner died. getCode supplies the message
 * id and read fills mapId. A static XLua bridge can replace the constructor, getCode or read.
 */
using System.IO;

namespace Proto
{
    //恋人死亡通知
    public class LoveNotifyLoveDieMsg_77_28 : BaseProto
    {
        public uint mapId;//_恋人死亡的地图ID uint

        private static XLua.DelegateBridge _c__Hotfix0_ctor;
        private static XLua.DelegateBridge __Hotfix0_getCode;
        private static XLua.DelegateBridge __Hotfix0_read;

        public LoveNotifyLoveDieMsg_77_28()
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
            // 77 * 256 + 28 = 19740.
            return 77 * 256 + 28;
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
            // The only field, read with readUInt to match its uint type.
            mapId = proto_util.readUInt(msdata);
        }
    }
}
