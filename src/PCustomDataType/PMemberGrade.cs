/*
 * Carries a member's id, name, damage and one-byte grade, and serialises it to and from a
 * MemoryStream with proto_util as one record or as a short-count-prefixed list. Every public
 * method defers entirely to its XLua DelegateBridge when that static field is non-null; otherwise
 * it runs the C# body. DeepCopy writes this instance to a new stream and reads it back, so it
 * relies on read and write using the same field order.
 */
namespace PCustomDataType
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using Proto;
    using XLua;

    [Serializable]
    public class PMemberGrade : BaseProto
    {
        public ulong id;
        public string name;
        public uint damage;
        public byte grade;
        /// <summary>
        /// Each bridge is null unless a hotfix fills it. A non-null bridge replaces the matching
        /// method's body completely.
        /// </summary>
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_DeepCopy;
        private static DelegateBridge __Hotfix0_read;
        private static DelegateBridge __Hotfix0_readLoop;
        private static DelegateBridge __Hotfix0_ShallowCopy;
        private static DelegateBridge __Hotfix0_write;
        private static DelegateBridge __Hotfix0_writeLoop;

        public PMemberGrade()
        {
            // The field is initialised ahead of the bridge call, so hotfixed constructor logic
            // starts with a non-null name.
            this.name = string.Empty;
            DelegateBridge dele = _c__Hotfix0_ctor;
            if (dele != null)
            {
                dele.__Gen_Delegate_Imp13(this);
            }
        }

        public PMemberGrade DeepCopy()
        {
            DelegateBridge bridge = __Hotfix0_DeepCopy;
            if (bridge != null)
            {
                return bridge.__Gen_Delegate_Imp1877(this);
            }
            // Round-tripping through write and read gives a new instance whose fields come from
            // the serialised bytes rather than from shared references.
            MemoryStream ms = new MemoryStream();
            this.write(ms);
            // Position must be reset to 0 because write leaves the stream positioned after the
            // last byte it wrote.
            ms.Position = 0L;
            PMemberGrade p = new PMemberGrade();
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
                // The record layout is id, name, damage, then grade as an unsigned byte, matching
                // write one-for-one. Adding a field means adding it at the same position in both
                // methods.
                this.id = proto_util.readULong(msdata);
                this.name = proto_util.readString(msdata);
                this.damage = proto_util.readUInt(msdata);
                this.grade = proto_util.readUByte(msdata);
            }
        }

        public static void readLoop(MemoryStream msdata, List<PMemberGrade> p)
        {
            DelegateBridge bridge = __Hotfix0_readLoop;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp21(msdata, p);
            }
            else
            {
                // The count read here controls the loop. A count of 3 creates three new instances,
                // each reading its own fields in turn, and appends them after anything already in
                // p.
                int count = proto_util.readShort(msdata);
                for (int i = 0; i < count; i++)
                {
                    PMemberGrade item = new PMemberGrade();
                    item.read(msdata);
                    p.Add(item);
                }
            }
        }

        public PMemberGrade ShallowCopy()
        {
            DelegateBridge bridge = __Hotfix0_ShallowCopy;
            if (bridge != null)
            {
                return bridge.__Gen_Delegate_Imp1877(this);
            }
            // This is a field-by-field copy; the name reference is shared, and the value-type
            // fields are copied.
            return (PMemberGrade) base.MemberwiseClone();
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
                proto_util.writeUByte(msdata, this.grade);
            }
        }

        public static void writeLoop(MemoryStream msdata, List<PMemberGrade> p)
        {
            DelegateBridge bridge = __Hotfix0_writeLoop;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp21(msdata, p);
            }
            else
            {
                // The list length goes out as a short before the records. Lists longer than 32767
                // entries wrap to a negative or smaller count, and readLoop would then read the
                // wrong number of records.
                proto_util.writeShort(msdata, (short) p.Count);
                foreach (PMemberGrade grade in p)
                {
                    grade.write(msdata);
                }
            }
        }
    }
}
