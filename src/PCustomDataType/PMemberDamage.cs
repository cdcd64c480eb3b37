/*
 * Holds one member's id, name and damage value and moves it to and from a MemoryStream through
 * proto_util, either as a single record or as a count-prefixed list. Each public method first
 * checks its own static DelegateBridge, and when XLua's hotfix has set it, hands the whole call to
 * that bridge instead of running the C# body. DeepCopy is built on write followed by read, so
 * those two methods must stay in step for copies to come out equal.
 */
namespace PCustomDataType
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using Proto;
    using XLua;

    [Serializable]
    public class PMemberDamage : BaseProto
    {
        public ulong id;
        public string name;
        public uint damage;
        /// <summary>
        /// There is one bridge per method. Each stays null until a hotfix assigns it, and while it
        /// is null the method runs its C# body.
        /// </summary>
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_DeepCopy;
        private static DelegateBridge __Hotfix0_read;
        private static DelegateBridge __Hotfix0_readLoop;
        private static DelegateBridge __Hotfix0_ShallowCopy;
        private static DelegateBridge __Hotfix0_write;
        private static DelegateBridge __Hotfix0_writeLoop;

        public PMemberDamage()
        {
            // The field is set before the bridge runs, so a hotfixed constructor already sees an
            // empty string rather than null.
            this.name = string.Empty;
            DelegateBridge dele = _c__Hotfix0_ctor;
            if (dele != null)
            {
                dele.__Gen_Delegate_Imp13(this);
            }
        }

        public PMemberDamage DeepCopy()
        {
            DelegateBridge bridge = __Hotfix0_DeepCopy;
            if (bridge != null)
            {
                return bridge.__Gen_Delegate_Imp1876(this);
            }
            // The copy is made by serialising into a fresh stream and reading back into a new
            // instance, so it gets its own name string from read.
            MemoryStream ms = new MemoryStream();
            this.write(ms);
            // The stream is rewound before reading; without this, read would start at the end of
            // what write produced.
            ms.Position = 0L;
            PMemberDamage p = new PMemberDamage();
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
                // Fields are read in exactly the order write emits them (id, name, damage), with
                // no tags, so changing the order on one side misaligns every later field.
                this.id = proto_util.readULong(msdata);
                this.name = proto_util.readString(msdata);
                this.damage = proto_util.readUInt(msdata);
            }
        }

        public static void readLoop(MemoryStream msdata, List<PMemberDamage> p)
        {
            DelegateBridge bridge = __Hotfix0_readLoop;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp21(msdata, p);
            }
            else
            {
                // The leading count decides how many records follow. Zero or a negative count adds
                // nothing, and records are appended to p without clearing it.
                int count = proto_util.readShort(msdata);
                for (int i = 0; i < count; i++)
                {
                    PMemberDamage item = new PMemberDamage();
                    item.read(msdata);
                    p.Add(item);
                }
            }
        }

        public PMemberDamage ShallowCopy()
        {
            DelegateBridge bridge = __Hotfix0_ShallowCopy;
            if (bridge != null)
            {
                return bridge.__Gen_Delegate_Imp1876(this);
            }
            // MemberwiseClone copies each field value, so the clone refers to the same name string
            // as this instance.
            return (PMemberDamage) base.MemberwiseClone();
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
                proto_util.writeString(msdata, this.name);
                proto_util.writeUInt(msdata, this.damage);
            }
        }

        public static void writeLoop(MemoryStream msdata, List<PMemberDamage> p)
        {
            DelegateBridge bridge = __Hotfix0_writeLoop;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp21(msdata, p);
            }
            else
            {
                // The count is cast to short, so it must stay within 32767 to round-trip. For
                // example, 40000 wraps to -25536, and readLoop would then read no records.
                proto_util.writeShort(msdata, (short) p.Count);
                foreach (PMemberDamage damage in p)
                {
                    damage.write(msdata);
                }
            }
        }
    }
}
