/*
 * Describes a mount with uint ids, byte and ushort progress values, a fight-point total, a nested
 * PBaseAttr and two PKeyValue lists, and serialises it to a MemoryStream through proto_util.
 * Nested parts are handled by delegating to PBaseAttr.read/write and PKeyValue.readLoop/writeLoop
 * at fixed points in the field sequence. Each public method forwards to its static XLua
 * DelegateBridge when that is set. Otherwise DeepCopy round-trips through write and read, while
 * ShallowCopy shares the nested objects.
 */
namespace PCustomDataType
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using Proto;
    using XLua;

    [Serializable]
    public class PMount : BaseProto
    {
        public uint id;
        public uint mountId;
        public byte state;
        public byte grade;
        public ushort lvl;
        public uint exp;
        public byte star;
        public ulong fightPoint;
        public PBaseAttr attr;
        public List<PKeyValue> talent;
        public List<PKeyValue> talentTmp;
        public byte transLvl;
        /// <summary>
        /// These are hotfix hooks, one per method, each null unless XLua assigns it.
        /// </summary>
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_DeepCopy;
        private static DelegateBridge __Hotfix0_read;
        private static DelegateBridge __Hotfix0_readLoop;
        private static DelegateBridge __Hotfix0_ShallowCopy;
        private static DelegateBridge __Hotfix0_write;
        private static DelegateBridge __Hotfix0_writeLoop;

        public PMount()
        {
            // attr and both lists are created here because read calls this.attr.read and passes
            // the lists to PKeyValue.readLoop. If any of them is replaced with null, a later read
            // throws.
            this.attr = new PBaseAttr();
            this.talent = new List<PKeyValue>();
            this.talentTmp = new List<PKeyValue>();
            DelegateBridge dele = _c__Hotfix0_ctor;
            if (dele != null)
            {
                dele.__Gen_Delegate_Imp13(this);
            }
        }

        public PMount DeepCopy()
        {
            DelegateBridge bridge = __Hotfix0_DeepCopy;
            if (bridge != null)
            {
                return bridge.__Gen_Delegate_Imp1881(this);
            }
            // Serialising into a new stream and reading into a new PMount gives the copy its own
            // attr and lists, filled from the bytes rather than shared.
            MemoryStream ms = new MemoryStream();
            this.write(ms);
            // Position goes back to 0 so read starts at the first byte written.
            ms.Position = 0L;
            PMount p = new PMount();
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
                // Eight scalar fields come first, from id through fightPoint, in the same order
                // write uses them.
                this.id = proto_util.readUInt(msdata);
                this.mountId = proto_util.readUInt(msdata);
                this.state = proto_util.readUByte(msdata);
                this.grade = proto_util.readUByte(msdata);
                this.lvl = proto_util.readUShort(msdata);
                this.exp = proto_util.readUInt(msdata);
                this.star = proto_util.readUByte(msdata);
                this.fightPoint = proto_util.readULong(msdata);
                // The nested attribute block is decoded in place. Its length is whatever
                // PBaseAttr.read consumes, and talent begins right after it.
                this.attr.read(msdata);
                PKeyValue.readLoop(msdata, this.talent);
                // talent is read before talentTmp, mirroring write. Swapping them would load each
                // list with the other's data.
                PKeyValue.readLoop(msdata, this.talentTmp);
                // transLvl is the last field, so anything added after it must also go last in
                // write.
                this.transLvl = proto_util.readUByte(msdata);
            }
        }

        public static void readLoop(MemoryStream msdata, List<PMount> p)
        {
            DelegateBridge bridge = __Hotfix0_readLoop;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp21(msdata, p);
            }
            else
            {
                // The short count sets how many mounts are read. Each new PMount is appended to p,
                // and p is not cleared first.
                int count = proto_util.readShort(msdata);
                for (int i = 0; i < count; i++)
                {
                    PMount item = new PMount();
                    item.read(msdata);
                    p.Add(item);
                }
            }
        }

        public PMount ShallowCopy()
        {
            DelegateBridge bridge = __Hotfix0_ShallowCopy;
            if (bridge != null)
            {
                return bridge.__Gen_Delegate_Imp1881(this);
            }
            // MemberwiseClone copies references, so the clone shares attr, talent and talentTmp
            // with the original; changing any of them affects both instances.
            return (PMount) base.MemberwiseClone();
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
                proto_util.writeUInt(msdata, this.mountId);
                proto_util.writeUByte(msdata, this.state);
                proto_util.writeUByte(msdata, this.grade);
                proto_util.writeUShort(msdata, this.lvl);
                proto_util.writeUInt(msdata, this.exp);
                proto_util.writeUByte(msdata, this.star);
                proto_util.writeULong(msdata, this.fightPoint);
                // attr is written between fightPoint and talent, matching its position in read.
                this.attr.write(msdata);
                PKeyValue.writeLoop(msdata, this.talent);
                PKeyValue.writeLoop(msdata, this.talentTmp);
                proto_util.writeUByte(msdata, this.transLvl);
            }
        }

        public static void writeLoop(MemoryStream msdata, List<PMount> p)
        {
            DelegateBridge bridge = __Hotfix0_writeLoop;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp21(msdata, p);
            }
            else
            {
                // The count is cast to short, so the list must hold at most 32767 mounts to read
                // back with the same length.
                proto_util.writeShort(msdata, (short) p.Count);
                foreach (PMount mount in p)
                {
                    mount.write(msdata);
                }
            }
        }
    }
}
