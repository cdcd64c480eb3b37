/*
 * Carries five uint values (index, goodsId, n, originalPrice and realPrice) and serialises them to
 * and from a MemoryStream via proto_util, as one record or as a short-count-prefixed list.
 * PMysteryShop reads and writes its goods through readLoop and writeLoop. Each public method first
 * checks its static XLua DelegateBridge and, if that is set, lets it handle the call in place of
 * the C# body.
 */
namespace PCustomDataType
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using Proto;
    using XLua;

    [Serializable]
    public class PMysteryItem : BaseProto
    {
        public uint index;
        public uint goodsId;
        public uint n;
        public uint originalPrice;
        public uint realPrice;
        /// <summary>
        /// Each hook stays null until a hotfix assigns it; a non-null hook takes over the whole
        /// method.
        /// </summary>
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_DeepCopy;
        private static DelegateBridge __Hotfix0_read;
        private static DelegateBridge __Hotfix0_readLoop;
        private static DelegateBridge __Hotfix0_ShallowCopy;
        private static DelegateBridge __Hotfix0_write;
        private static DelegateBridge __Hotfix0_writeLoop;

        public PMysteryItem()
        {
            // All fields are value types, so the only constructor work is the optional hotfix
            // call.
            DelegateBridge dele = _c__Hotfix0_ctor;
            if (dele != null)
            {
                dele.__Gen_Delegate_Imp13(this);
            }
        }

        public PMysteryItem DeepCopy()
        {
            DelegateBridge bridge = __Hotfix0_DeepCopy;
            if (bridge != null)
            {
                return bridge.__Gen_Delegate_Imp1882(this);
            }
            // The copy is produced by writing to a fresh stream and parsing the bytes back into a
            // new PMysteryItem.
            MemoryStream ms = new MemoryStream();
            this.write(ms);
            // The stream is rewound; otherwise read would start after the last written byte.
            ms.Position = 0L;
            PMysteryItem p = new PMysteryItem();
            p.read(ms);
            return p;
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
                // All five fields are uints, read in the order index, goodsId, n, originalPrice,
                // realPrice. Because every slot is the same type, a mismatched order with write
                // would not fail; it would silently swap values.
                this.index = proto_util.readUInt(msdata);
                this.goodsId = proto_util.readUInt(msdata);
                this.n = proto_util.readUInt(msdata);
                this.originalPrice = proto_util.readUInt(msdata);
                this.realPrice = proto_util.readUInt(msdata);
            }
        }

        public static void readLoop(MemoryStream msdata, List<PMysteryItem> p)
        {
            DelegateBridge bridge = __Hotfix0_readLoop;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp21(msdata, p);
            }
            else
            {
                // A count of 3 reads three items back to back and appends them to p. A count of
                // zero or less appends nothing, and p is never cleared here, which is why
                // PMysteryShop.read appends to its existing goodsList.
                int count = proto_util.readShort(msdata);
                for (int i = 0; i < count; i++)
                {
                    PMysteryItem item = new PMysteryItem();
                    item.read(msdata);
                    p.Add(item);
                }
            }
        }

        public PMysteryItem ShallowCopy()
        {
            DelegateBridge bridge = __Hotfix0_ShallowCopy;
            if (bridge != null)
            {
                return bridge.__Gen_Delegate_Imp1882(this);
            }
            // Every field is a value type, so the clone is independent of the original.
            return (PMysteryItem) base.MemberwiseClone();
        }

        public void write(MemoryStream msdata)
        {
            DelegateBridge bridge = __Hotfix0_write;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp21(this, msdata);
            }
            else
            {
                // The write order must match read exactly, since all five fields have the same
                // width and type.
                proto_util.writeUInt(msdata, this.index);
                proto_util.writeUInt(msdata, this.goodsId);
                proto_util.writeUInt(msdata, this.n);
                proto_util.writeUInt(msdata, this.originalPrice);
                proto_util.writeUInt(msdata, this.realPrice);
            }
        }

        public static void writeLoop(MemoryStream msdata, List<PMysteryItem> p)
        {
            DelegateBridge bridge = __Hotfix0_writeLoop;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp21(msdata, p);
            }
            else
            {
                // The count is written as a short ahead of the items. Lists over 32767 wrap, and
                // readLoop would then read a different number of items.
                proto_util.writeShort(msdata, (short) p.Count);
                foreach (PMysteryItem item in p)
                {
                    item.write(msdata);
                }
            }
        }
    }
}
