/*
 * Holds a large display record made of ids, name strings, level and equipment values, a list of
 * uint titles, and guild and partner details. It reads and writes the record to a MemoryStream
 * through proto_util in one fixed sequence of 26 fields. Lists of records use a short count prefix
 * followed by each record in order. Each public method defers to its static XLua DelegateBridge
 * when that field is non-null and otherwise runs the C# body. DeepCopy is write then read, so it
 * depends on both methods walking the fields identically. ShallowCopy, by contrast, leaves the
 * copy sharing the titleList instance.
 */
namespace PCustomDataType
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using Proto;
    using XLua;

    [Serializable]
    public class PMonument : BaseProto
    {
        public byte type;
        public ulong id;
        public string name;
        public byte sex;
        public ushort level;
        public byte job;
        public uint weapon;
        public List<uint> titleList;
        public byte vip;
        public ulong fightPoint;
        public uint fashion;
        public byte weaponStar;
        public byte fashionStar;
        public uint wing;
        public byte wingAwakeLevel;
        public byte guard;
        public byte loveState;
        public ulong loveId;
        public string loveName;
        public uint mountId;
        public byte mountGrade;
        public string guildName;
        public byte guildPosition;
        public ushort stageLevel;
        public uint medal;
        public ushort suitRefine;
        /// <summary>
        /// These are per-method hotfix hooks, null by default. When one is set, it replaces the C#
        /// body of its method entirely.
        /// </summary>
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_DeepCopy;
        private static DelegateBridge __Hotfix0_read;
        private static DelegateBridge __Hotfix0_readLoop;
        private static DelegateBridge __Hotfix0_ShallowCopy;
        private static DelegateBridge __Hotfix0_write;
        private static DelegateBridge __Hotfix0_writeLoop;

        public PMonument()
        {
            // The three strings start empty, and titleList starts as an empty list, before the
            // hotfix hook runs. read passes titleList straight to proto_util.readLoopUInt, so it
            // must not be null at that point.
            this.name = string.Empty;
            this.titleList = new List<uint>();
            this.loveName = string.Empty;
            this.guildName = string.Empty;
            DelegateBridge dele = _c__Hotfix0_ctor;
            if (dele != null)
            {
                dele.__Gen_Delegate_Imp13(this);
            }
        }

        public PMonument DeepCopy()
        {
            DelegateBridge bridge = __Hotfix0_DeepCopy;
            if (bridge != null)
            {
                return bridge.__Gen_Delegate_Imp1880(this);
            }
            // The copy comes from serialising every field into a new stream and parsing it into a
            // new instance. The new instance gets its own titleList from the constructor, which
            // read then fills.
            MemoryStream ms = new MemoryStream();
            this.write(ms);
            // Rewinding is needed because write leaves Position at the end of the data.
            ms.Position = 0L;
            PMonument p = new PMonument();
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
                // The 26 fields are read in the same order write emits them, with no tags. A new
                // field must go in the same slot in both methods, or every field after it will be
                // decoded at the wrong offset and width.
                this.type = proto_util.readUByte(msdata);
                this.id = proto_util.readULong(msdata);
                this.name = proto_util.readString(msdata);
                this.sex = proto_util.readUByte(msdata);
                this.level = proto_util.readUShort(msdata);
                this.job = proto_util.readUByte(msdata);
                this.weapon = proto_util.readUInt(msdata);
                // The title list sits between weapon and vip, so its own encoded length determines
                // where vip starts.
                proto_util.readLoopUInt(msdata, this.titleList);
                this.vip = proto_util.readUByte(msdata);
                this.fightPoint = proto_util.readULong(msdata);
                this.fashion = proto_util.readUInt(msdata);
                this.weaponStar = proto_util.readUByte(msdata);
                this.fashionStar = proto_util.readUByte(msdata);
                this.wing = proto_util.readUInt(msdata);
                this.wingAwakeLevel = proto_util.readUByte(msdata);
                this.guard = proto_util.readUByte(msdata);
                this.loveState = proto_util.readUByte(msdata);
                this.loveId = proto_util.readULong(msdata);
                // This is the second of three strings in the record; name and guildName are the
                // other two.
                this.loveName = proto_util.readString(msdata);
                this.mountId = proto_util.readUInt(msdata);
                this.mountGrade = proto_util.readUByte(msdata);
                this.guildName = proto_util.readString(msdata);
                this.guildPosition = proto_util.readUByte(msdata);
                this.stageLevel = proto_util.readUShort(msdata);
                this.medal = proto_util.readUInt(msdata);
                this.suitRefine = proto_util.readUShort(msdata);
            }
        }

        public static void readLoop(MemoryStream msdata, List<PMonument> p)
        {
            DelegateBridge bridge = __Hotfix0_readLoop;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp21(msdata, p);
            }
            else
            {
                // A count of N produces N new instances, each read in full before the next starts.
                // They are appended to p without clearing it, and a zero or negative count adds
                // nothing.
                int count = proto_util.readShort(msdata);
                for (int i = 0; i < count; i++)
                {
                    PMonument item = new PMonument();
                    item.read(msdata);
                    p.Add(item);
                }
            }
        }

        public PMonument ShallowCopy()
        {
            DelegateBridge bridge = __Hotfix0_ShallowCopy;
            if (bridge != null)
            {
                return bridge.__Gen_Delegate_Imp1880(this);
            }
            // MemberwiseClone shares titleList with the original, so adding a title through either
            // instance shows in both. The strings are shared too, but strings are immutable.
            return (PMonument) base.MemberwiseClone();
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
                // The write order must mirror read exactly, field for field.
                proto_util.writeUByte(msdata, this.type);
                proto_util.writeULong(msdata, this.id);
                proto_util.writeString(msdata, this.name);
                proto_util.writeUByte(msdata, this.sex);
                proto_util.writeUShort(msdata, this.level);
                proto_util.writeUByte(msdata, this.job);
                proto_util.writeUInt(msdata, this.weapon);
                // This call pairs with readLoopUInt at the same position in read.
                proto_util.writeLoopUInt(msdata, this.titleList);
                proto_util.writeUByte(msdata, this.vip);
                proto_util.writeULong(msdata, this.fightPoint);
                proto_util.writeUInt(msdata, this.fashion);
                proto_util.writeUByte(msdata, this.weaponStar);
                proto_util.writeUByte(msdata, this.fashionStar);
                proto_util.writeUInt(msdata, this.wing);
                proto_util.writeUByte(msdata, this.wingAwakeLevel);
                proto_util.writeUByte(msdata, this.guard);
                proto_util.writeUByte(msdata, this.loveState);
                proto_util.writeULong(msdata, this.loveId);
                proto_util.writeString(msdata, this.loveName);
                proto_util.writeUInt(msdata, this.mountId);
                proto_util.writeUByte(msdata, this.mountGrade);
                proto_util.writeString(msdata, this.guildName);
                proto_util.writeUByte(msdata, this.guildPosition);
                proto_util.writeUShort(msdata, this.stageLevel);
                proto_util.writeUInt(msdata, this.medal);
                proto_util.writeUShort(msdata, this.suitRefine);
            }
        }

        public static void writeLoop(MemoryStream msdata, List<PMonument> p)
        {
            DelegateBridge bridge = __Hotfix0_writeLoop;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp21(msdata, p);
            }
            else
            {
                // The count is cast to short, so lists beyond 32767 monuments wrap and no longer
                // read back with the same length.
                proto_util.writeShort(msdata, (short) p.Count);
                foreach (PMonument monument in p)
                {
                    monument.write(msdata);
                }
            }
        }
    }
}
