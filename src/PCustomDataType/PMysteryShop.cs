/*
 * Describes a shop with a uint id, a uint expire value and a list of PMysteryItem entries,
 * serialised to and from a MemoryStream through proto_util and the item type's readLoop and
 * writeLoop. Each shop record therefore contains its own short-count-prefixed item list, and lists
 * of shops add another short count in front. Each public method yields to its static XLua
 * DelegateBridge when that is set. The C# DeepCopy is a write/read round trip.
 */
namespace PCustomDataType
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using Proto;
    using XLua;

    [Serializable]
    public class PMysteryShop : BaseProto
    {
        public uint id;
        public uint expire;
        public List<PMysteryItem> goodsList;
        /// <summary>
        /// These are per-method hotfix hooks, null unless XLua assigns them.
        /// </summary>
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_DeepCopy;
        private static DelegateBridge __Hotfix0_read;
        private static DelegateBridge __Hotfix0_readLoop;
        private static DelegateBridge __Hotfix0_ShallowCopy;
        private static DelegateBridge __Hotfix0_write;
        private static DelegateBridge __Hotfix0_writeLoop;

        public PMysteryShop()
        {
            // goodsList must be non-null before read, because PMysteryItem.readLoop calls Add on
            // it.
            this.goodsList = new List<PMysteryItem>();
            DelegateBridge dele = _c__Hotfix0_ctor;
            if (dele != null)
            {
                dele.__Gen_Delegate_Imp13(this);
            }
        }

        public PMysteryShop DeepCopy()
        {
            DelegateBridge bridge = __Hotfix0_DeepCopy;
            if (bridge != null)
            {
                return bridge.__Gen_Delegate_Imp1883(this);
            }
            // Writing to a fresh stream and reading into a new PMysteryShop gives the copy its own
            // goodsList and new item instances.
            MemoryStream ms = new MemoryStream();
            this.write(ms);
            // Position is reset so read starts from the first written byte.
            ms.Position = 0L;
            PMysteryShop p = new PMysteryShop();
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
                // id and expire are read first, then the item list, in the same order write uses.
                this.id = proto_util.readUInt(msdata);
                this.expire = proto_util.readUInt(msdata);
                // PMysteryItem.readLoop appends without clearing, so reading into a shop that
                // already has goods adds the new items after the old ones.
                PMysteryItem.readLoop(msdata, this.goodsList);
            }
        }

        public static void readLoop(MemoryStream msdata, List<PMysteryShop> p)
        {
            DelegateBridge bridge = __Hotfix0_readLoop;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp21(msdata, p);
            }
            else
            {
                // Each of the counted shops reads its id, its expire value and its own nested item
                // list before the next shop begins.
                int count = proto_util.readShort(msdata);
                for (int i = 0; i < count; i++)
                {
                    PMysteryShop item = new PMysteryShop();
                    item.read(msdata);
                    p.Add(item);
                }
            }
        }

        public PMysteryShop ShallowCopy()
        {
            DelegateBridge bridge = __Hotfix0_ShallowCopy;
            if (bridge != null)
            {
                return bridge.__Gen_Delegate_Imp1883(this);
            }
            // The clone shares goodsList with the original, so adding or removing items through
            // either instance affects both.
            return (PMysteryShop) base.MemberwiseClone();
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
                proto_util.writeUInt(msdata, this.id);
                proto_util.writeUInt(msdata, this.expire);
                // This writes the goods count and then each item, mirroring PMysteryItem.readLoop
                // in read.
                PMysteryItem.writeLoop(msdata, this.goodsList);
            }
        }

        public static void writeLoop(MemoryStream msdata, List<PMysteryShop> p)
        {
            DelegateBridge bridge = __Hotfix0_writeLoop;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp21(msdata, p);
            }
            else
            {
                // The shop count is cast to short, so more than 32767 shops would wrap and no
                // longer read back with the same length.
                proto_util.writeShort(msdata, (short) p.Count);
                foreach (PMysteryShop shop in p)
                {
                    shop.write(msdata);
                }
            }
        }
    }
}
