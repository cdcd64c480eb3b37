/*
 * Stores a member id with x and y coordinates and converts it to and from a MemoryStream via
 * proto_util, singly or as a list prefixed by a short count. Each public method checks its static
 * XLua DelegateBridge first and, when that is set, lets the bridge do all the work. The C# path
 * for DeepCopy serialises through write and parses back through read.
 */
namespace PCustomDataType
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using Proto;
    using XLua;

    [Serializable]
    public class PMemberPos : BaseProto
    {
        public ulong id;
        public ushort x;
        public ushort y;
        /// <summary>
        /// These are per-method hotfix hooks; each stays null until XLua assigns it.
        /// </summary>
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_DeepCopy;
        private static DelegateBridge __Hotfix0_read;
        private static DelegateBridge __Hotfix0_readLoop;
        private static DelegateBridge __Hotfix0_ShallowCopy;
        private static DelegateBridge __Hotfix0_write;
        private static DelegateBridge __Hotfix0_writeLoop;

        public PMemberPos()
        {
            // There are no reference fields to initialise, so the constructor only offers the
            // hotfix hook.
            DelegateBridge dele = _c__Hotfix0_ctor;
            if (dele != null)
            {
                dele.__Gen_Delegate_Imp13(this);
            }
        }

        public PMemberPos DeepCopy()
        {
            DelegateBridge bridge = __Hotfix0_DeepCopy;
            if (bridge != null)
            {
                return bridge.__Gen_Delegate_Imp1878(this);
            }
            // A fresh stream is written and then parsed into a new instance. Because every field
            // is a value type, the result matches what ShallowCopy produces.
            MemoryStream ms = new MemoryStream();
            this.write(ms);
            // Rewinding is required, or read would begin past the written bytes.
            ms.Position = 0L;
            PMemberPos p = new PMemberPos();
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
                // The layout is id (ulong) followed by x and y (ushort each). It has the same
                // order as write and no field markers, so both sides must change together.
                this.id = proto_util.readULong(msdata);
                this.x = proto_util.readUShort(msdata);
                this.y = proto_util.readUShort(msdata);
            }
        }

        public static void readLoop(MemoryStream msdata, List<PMemberPos> p)
        {
            DelegateBridge bridge = __Hotfix0_readLoop;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp21(msdata, p);
            }
            else
            {
                // A count of zero or less skips the loop. Otherwise each iteration appends one
                // newly read instance to p, which is not cleared first.
                int count = proto_util.readShort(msdata);
                for (int i = 0; i < count; i++)
                {
                    PMemberPos item = new PMemberPos();
                    item.read(msdata);
                    p.Add(item);
                }
            }
        }

        public PMemberPos ShallowCopy()
        {
            DelegateBridge bridge = __Hotfix0_ShallowCopy;
            if (bridge != null)
            {
                return bridge.__Gen_Delegate_Imp1878(this);
            }
            // All instance fields here are value types, so the memberwise clone is fully
            // independent of the original.
            return (PMemberPos) base.MemberwiseClone();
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
                proto_util.writeULong(msdata, this.id);
                proto_util.writeUShort(msdata, this.x);
                proto_util.writeUShort(msdata, this.y);
            }
        }

        public static void writeLoop(MemoryStream msdata, List<PMemberPos> p)
        {
            DelegateBridge bridge = __Hotfix0_writeLoop;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp21(msdata, p);
            }
            else
            {
                // Casting the count to short means lists must stay at or below 32767 items to read
                // back with the same length.
                proto_util.writeShort(msdata, (short) p.Count);
                foreach (PMemberPos pos in p)
                {
                    pos.write(msdata);
                }
            }
        }
    }
}
