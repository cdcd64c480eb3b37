/*
 * Decodes a message made of a ushort code, five uint fields and then a list of PGoodsSimple
 * entries. read must take them in exactly this order, because each proto_util call moves the
 * shared stream position forward. Like its sibling messages, every method first defers to its
 * static XLua hotfix bridge when one is set.
 */
namespace Proto{
    using XLua;
    using System.Collections.Generic;
    using System.IO;

    /// <summary>
    /// 铭刻抽卡
    /// </summary>
    public class ImprintDrawMsg_119_9 : BaseProto
    {
        public ushort code;
        public uint id;
        public uint type;
        public uint itemId;
        public uint itemNum;
        public uint nextFreeTime;
        /// <summary>
        /// It is created up front so read can hand it straight to readLoop.
        /// </summary>
        public List<PCustomDataType.PGoodsSimple> rewardList = new List<PCustomDataType.PGoodsSimple>();
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_getCode;
        private static DelegateBridge __Hotfix0_read;

        public ImprintDrawMsg_119_9()
        {
            DelegateBridge bridge = _c__Hotfix0_ctor;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp13(this);
            }
        }

        public static int getCode()
        {
            DelegateBridge bridge = __Hotfix0_getCode;
            if (bridge != null)
            {
                return bridge.__Gen_Delegate_Imp22();
            }
            // 0x7709 is 119 × 256 + 9.
            return 0x7709;
        }

        public void read(MemoryStream msdata)
        {
            DelegateBridge bridge = __Hotfix0_read;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp21(this, msdata);
            }
            else
            {
                // code comes first. Moving or dropping any read below would shift every later
                // field, and the reward list, onto the wrong bytes.
                this.code = proto_util.readUShort(msdata);
                this.id = proto_util.readUInt(msdata);
                this.type = proto_util.readUInt(msdata);
                this.itemId = proto_util.readUInt(msdata);
                this.itemNum = proto_util.readUInt(msdata);
                this.nextFreeTime = proto_util.readUInt(msdata);
                // This runs only after nextFreeTime, so the list is decoded from where the last
                // uint ended.
                PCustomDataType.PGoodsSimple.readLoop(msdata, this.rewardList);
            }
        }
    }
}
