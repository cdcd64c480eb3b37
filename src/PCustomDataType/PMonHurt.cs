/*
 * Represents a damage entry with a uint id, a uint monId and a ulong hurt total, and serialises it
 * to and from a MemoryStream through proto_util, singly or as a short-count-prefixed list. Each
 * public method first looks at its static XLua DelegateBridge and, when it is set, forwards the
 * call there and skips the C# body. DeepCopy relies on write and read being exact mirrors.
 */
namespace PCustomDataType
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using Proto;
    using XLua;

    [Serializable]
    public class PMonHurt : BaseProto
    {
        public uint id;
        public uint monId;
        public ulong hurt;
        /// <summary>
        /// Each hook is null unless a hotfix sets it. When set, it stands in for the entire method.
        /// </summary>
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_DeepCopy;
        private static DelegateBridge __Hotfix0_read;
        private static DelegateBridge __Hotfix0_readLoop;
        private static DelegateBridge __Hotfix0_ShallowCopy;
        private static DelegateBridge __Hotfix0_write;
        private static DelegateBridge __Hotfix0_writeLoop;

        public PMonHurt()
        {
            // With only value-type fields, nothing needs initialising before the hotfix hook.
            DelegateBridge dele = _c__Hotfix0_ctor;
            if (dele != null)
            {
                dele.__Gen_Delegate_Imp13(this);
            }
        }

        public PMonHurt DeepCopy()
        {
            DelegateBridge bridge = __Hotfix0_DeepCopy;
            if (bridge != null)
            {
                return bridge.__Gen_Delegate_Imp1879(this);
            }
            // The instance is serialised into a new stream and read back into a fresh object to
            // build the copy.
            MemoryStream ms = new MemoryStream();
            this.write(ms);
            // The stream is rewound so read consumes the bytes write just produced from the first
            // one.
            ms.Position = 0L;
            PMonHurt p = new PMonHurt();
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
                // The order is id, then monId (both uint), then hurt (ulong). Swapping any of
                // these relative to write would misread the widths of the fields that follow.
                this.id = proto_util.readUInt(msdata);
                this.monId = proto_util.readUInt(msdata);
                this.hurt = proto_util.readULong(msdata);
            }
        }

        public static void readLoop(MemoryStream msdata, List<PMonHurt> p)
        {
            DelegateBridge bridge = __Hotfix0_readLoop;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp21(msdata, p);
            }
            else
            {
                // The short count sets the number of records read. Each record is appended to p,
                // and existing entries in p are kept.
                int count = proto_util.readShort(msdata);
                for (int i = 0; i < count; i++)
                {
                    PMonHurt item = new PMonHurt();
                    item.read(msdata);
                    p.Add(item);
                }
            }
        }

        public PMonHurt ShallowCopy()
        {
            DelegateBridge bridge = __Hotfix0_ShallowCopy;
            if (bridge != null)
            {
                return bridge.__Gen_Delegate_Imp1879(this);
            }
            // Every field is a value type, so the clone shares no state with this instance.
            return (PMonHurt) base.MemberwiseClone();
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
                proto_util.writeUInt(msdata, this.monId);
                proto_util.writeULong(msdata, this.hurt);
            }
        }

        public static void writeLoop(MemoryStream msdata, List<PMonHurt> p)
        {
            DelegateBridge bridge = __Hotfix0_writeLoop;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp21(msdata, p);
            }
            else
            {
                // The count is written as a short. A list of 40000 entries would wrap to -25536,
                // and readLoop would then read none.
                proto_util.writeShort(msdata, (short) p.Count);
                foreach (PMonHurt hurt in p)
                {
                    hurt.write(msdata);
                }
            }
        }
    }
}
