/*
 * Decodes server messages for the trump, medicine and map-attribute modules from a MemoryStream
 * into public fields. Each class pairs a static getCode with a read override. The getCode value
 * equals the module number times 256 plus the sub-number in the class name. The read override
 * pulls fields in a fixed order through proto_util helpers. A caller creates an instance and then
 * calls read on a stream positioned at the message body, so the order of the read lines is the
 * wire layout and moving or removing one shifts every later field.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto
{
    /// <summary>
    /// Carries only a ushort result code. Its getCode value of 9745 is 38 * 256 + 17, matching the
    /// 38_17 suffix.
    /// </summary>
    public class TrumpPetFollowMsg_38_17 : BaseProto
    {
        public ushort code = 0;

        public TrumpPetFollowMsg_38_17()
        {
        }

        /// <summary>
        /// Declared with new rather than override because static methods can't be virtual. The
        /// value is reached through the concrete class name, not through a BaseProto reference.
        /// </summary>
        public new static int getCode()
        {
            return 9745;
        }

        public override void read(MemoryStream msdata)
        {
            // The whole body is one ushort, so the reader consumes exactly that and leaves the
            // stream just past it.
            code = proto_util.readUShort(msdata);
        }

        
    }

    public class TrumpPetHpChangeMsg_38_18 : BaseProto
    {
        public ulong rid = 0;
        public List<PCustomDataType.PPetHp> petList = new List<PCustomDataType.PPetHp>();

        public TrumpPetHpChangeMsg_38_18()
        {
        }

        public new static int getCode()
        {
            return 9746;
        }

        public override void read(MemoryStream msdata)
        {
            // When the checksum test fails, the method returns before reading anything else. On a
            // fresh instance rid then stays 0 and petList stays empty, so the fields alone don't
            // show whether decoding happened.
            if(!proto_util.IsChecksumValid(msdata))
            {
                return;
            }

            // rid sits ahead of the pet entries in the stream, so it must be read first.
            // PPetHp.readLoop then continues from the position this call leaves.
            rid = proto_util.readULong(msdata);
            PCustomDataType.PPetHp.readLoop(msdata, petList);
        }

        
    }

    public class TrumpPetReliveMsg_38_19 : BaseProto
    {
        public uint petId = 0;
        public ushort code = 0;

        public TrumpPetReliveMsg_38_19()
        {
        }

        public new static int getCode()
        {
            return 9747;
        }

        public override void read(MemoryStream msdata)
        {
            // petId comes before code here, unlike most messages in this file where the ushort
            // code is read first.
            petId = proto_util.readUInt(msdata);
            code = proto_util.readUShort(msdata);
        }

        
    }

    public class TrumpPromoteStarMsg_38_3 : BaseProto
    {
        public ushort code = 0;
        public uint id = 0;
        public byte star = 0;

        public TrumpPromoteStarMsg_38_3()
        {
        }

        public new static int getCode()
        {
            return 9731;
        }

        public override void read(MemoryStream msdata)
        {
            // star is read as a single unsigned byte, so it can only hold 0 to 255.
            code = proto_util.readUShort(msdata);
            id = proto_util.readUInt(msdata);
            star = proto_util.readUByte(msdata);
        }

        
    }

    public class TrumpRebirthMsg_38_39 : BaseProto
    {
        public ushort code = 0;
        public uint id = 0;

        public TrumpRebirthMsg_38_39()
        {
        }

        public new static int getCode()
        {
            return 9767;
        }

        public override void read(MemoryStream msdata)
        {
            // Layout is ushort code then uint id, the same two fields read by the recycle-mark and
            // remove-equip messages below.
            code = proto_util.readUShort(msdata);
            id = proto_util.readUInt(msdata);
        }

        
    }

    public class TrumpRebirthMsg_38_40 : BaseProto
    {
        public ushort code = 0;
        public uint id = 0;
        public ushort level = 0;

        public TrumpRebirthMsg_38_40()
        {
        }

        public new static int getCode()
        {
            return 9768;
        }

        /// <summary>
        /// Reads the same code and id as the 38_39 message, then a trailing ushort level. Its
        /// getCode of 9768 is 38 * 256 + 40.
        /// </summary>
        public override void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            id = proto_util.readUInt(msdata);
            level = proto_util.readUShort(msdata);
        }

        
    }

    public class TrumpRecycleMarkMsg_38_29 : BaseProto
    {
        public ushort code = 0;
        public uint id = 0;

        public TrumpRecycleMarkMsg_38_29()
        {
        }

        public new static int getCode()
        {
            return 9757;
        }

        public override void read(MemoryStream msdata)
        {
            // Reads the ushort code before the uint id; reversing these would misread both.
            code = proto_util.readUShort(msdata);
            id = proto_util.readUInt(msdata);
        }

        
    }

    public class TrumpRemoveEquipMsg_38_36 : BaseProto
    {
        public ushort code = 0;
        public uint id = 0;

        public TrumpRemoveEquipMsg_38_36()
        {
        }

        public new static int getCode()
        {
            return 9764;
        }

        public override void read(MemoryStream msdata)
        {
            // Same two-field layout as the recycle-mark message: code, then id.
            code = proto_util.readUShort(msdata);
            id = proto_util.readUInt(msdata);
        }

        
    }

    public class TrumpRentListMsg_38_15 : BaseProto
    {
        public List<PCustomDataType.PTrump> rentList = new List<PCustomDataType.PTrump>();

        public TrumpRentListMsg_38_15()
        {
        }

        public new static int getCode()
        {
            return 9743;
        }

        public override void read(MemoryStream msdata)
        {
            // Nothing is read before the list in this method. Any length or terminator handling
            // happens inside PTrump.readLoop.
            PCustomDataType.PTrump.readLoop(msdata, rentList);
        }

        
    }

    public class TrumpResetSkillMsg_38_34 : BaseProto
    {
        public ushort code = 0;
        public uint id = 0;
        public uint skillId = 0;

        public TrumpResetSkillMsg_38_34()
        {
        }

        public new static int getCode()
        {
            return 9762;
        }

        public override void read(MemoryStream msdata)
        {
            // Reads code, id and skillId in that order, one ushort followed by two uints.
            code = proto_util.readUShort(msdata);
            id = proto_util.readUInt(msdata);
            skillId = proto_util.readUInt(msdata);
        }

        
    }

    public class TrumpSetDefendMsg_38_16 : BaseProto
    {
        public ushort code = 0;

        public TrumpSetDefendMsg_38_16()
        {
        }

        public new static int getCode()
        {
            return 9744;
        }

        public override void read(MemoryStream msdata)
        {
            // Reads only the result code, the same one-field body as the pet-follow and
            // upgrade-mark messages.
            code = proto_util.readUShort(msdata);
        }

        
    }

    public class TrumpSetInfoMsg_38_8 : BaseProto
    {
        public List<PCustomDataType.PTrumpSet> list = new List<PCustomDataType.PTrumpSet>();

        public TrumpSetInfoMsg_38_8()
        {
        }

        public new static int getCode()
        {
            return 9736;
        }

        public override void read(MemoryStream msdata)
        {
            // The whole body is handed to PTrumpSet.readLoop, which fills list from the current
            // stream position.
            PCustomDataType.PTrumpSet.readLoop(msdata, list);
        }

        
    }

    public class TrumpShowMsg_38_21 : BaseProto
    {
        public ushort code = 0;
        public ulong roleId = 0;
        public string name = string.Empty;
        public ulong fightPoint = 0;
        public byte sex = 0;
        public byte job = 0;
        public ushort lvl = 0;
        public byte vip = 0;
        public byte loveState = 0;
        public string customIcon = string.Empty;
        public uint id = 0;
        public ushort quality = 0;
        public uint evolution = 0;
        public uint trumpId = 0;
        public byte chatType = 0;

        public TrumpShowMsg_38_21()
        {
        }

        public new static int getCode()
        {
            return 9749;
        }

        public override void read(MemoryStream msdata)
        {
            // Reads fifteen fields. name and customIcon come from readString, so the position of
            // every field after name depends on how many bytes that helper consumes.
            code = proto_util.readUShort(msdata);
            roleId = proto_util.readULong(msdata);
            name = proto_util.readString(msdata);
            fightPoint = proto_util.readULong(msdata);
            // sex, job, vip, loveState and chatType are each one unsigned byte, 0 to 255.
            sex = proto_util.readUByte(msdata);
            job = proto_util.readUByte(msdata);
            lvl = proto_util.readUShort(msdata);
            vip = proto_util.readUByte(msdata);
            loveState = proto_util.readUByte(msdata);
            customIcon = proto_util.readString(msdata);
            id = proto_util.readUInt(msdata);
            quality = proto_util.readUShort(msdata);
            evolution = proto_util.readUInt(msdata);
            trumpId = proto_util.readUInt(msdata);
            chatType = proto_util.readUByte(msdata);
        }

        
    }

    public class TrumpSoulMsg_38_32 : BaseProto
    {
        public uint soul = 0;

        public TrumpSoulMsg_38_32()
        {
        }

        public new static int getCode()
        {
            return 9760;
        }

        public override void read(MemoryStream msdata)
        {
            // Reads one uint and nothing else.
            soul = proto_util.readUInt(msdata);
        }

        
    }

    public class TrumpTrumpArrayInfoMsg_38_23 : BaseProto
    {
        public byte type = 0;
        public List<uint> list = new List<uint>();

        public TrumpTrumpArrayInfoMsg_38_23()
        {
        }

        public new static int getCode()
        {
            return 9751;
        }

        public override void read(MemoryStream msdata)
        {
            // The one-byte type is read before the uint list, and readLoopUInt then fills list
            // from the following bytes.
            type = proto_util.readUByte(msdata);
            proto_util.readLoopUInt(msdata, list);
        }

        
    }

    public class TrumpTrumpPointMsg_38_9 : BaseProto
    {
        public uint trumpPoint = 0;
        public uint countdown = 0;
        public byte remainTimes = 0;
        public ushort nextPrice = 0;

        public TrumpTrumpPointMsg_38_9()
        {
        }

        public new static int getCode()
        {
            return 9737;
        }

        public override void read(MemoryStream msdata)
        {
            // Reads in the fixed order trumpPoint (uint), countdown (uint), remainTimes (byte, 0
            // to 255), then nextPrice (ushort, 0 to 65535).
            trumpPoint = proto_util.readUInt(msdata);
            countdown = proto_util.readUInt(msdata);
            remainTimes = proto_util.readUByte(msdata);
            nextPrice = proto_util.readUShort(msdata);
        }

        
    }

    public class TrumpUnderstandSkillMsg_38_7 : BaseProto
    {
        public ushort code = 0;
        public uint id = 0;
        public uint skillId = 0;
        public uint replaceSkillId = 0;

        public TrumpUnderstandSkillMsg_38_7()
        {
        }

        public new static int getCode()
        {
            return 9735;
        }

        public override void read(MemoryStream msdata)
        {
            // Reads code, id, skillId, then replaceSkillId: the reset-skill layout plus one more
            // uint at the end.
            code = proto_util.readUShort(msdata);
            id = proto_util.readUInt(msdata);
            skillId = proto_util.readUInt(msdata);
            replaceSkillId = proto_util.readUInt(msdata);
        }

        
    }

    public class TrumpUpdateMsg_38_8 : BaseProto
    {
        public List<PCustomDataType.PTrump> updateList = new List<PCustomDataType.PTrump>();

        public TrumpUpdateMsg_38_8()
        {
        }

        public new static int getCode()
        {
            return 9736;
        }

        public override void read(MemoryStream msdata)
        {
            // Reads no header of its own; PTrump.readLoop fills updateList straight from the
            // current position.
            PCustomDataType.PTrump.readLoop(msdata, updateList);
        }

        
    }

    public class TrumpUpgradeMarkMsg_38_31 : BaseProto
    {
        public ushort code = 0;

        public TrumpUpgradeMarkMsg_38_31()
        {
        }

        public new static int getCode()
        {
            return 9759;
        }

        public override void read(MemoryStream msdata)
        {
            // One ushort is the entire body.
            code = proto_util.readUShort(msdata);
        }

        
    }

    public class TrumpUpgradeRebirthSkillMsg_38_40 : BaseProto
    {
        public ushort code = 0;
        public uint id = 0;
        public byte type = 0;
        public uint newSkill = 0;

        public TrumpUpgradeRebirthSkillMsg_38_40()
        {
        }

        public new static int getCode()
        {
            return 9768;
        }

        public override void read(MemoryStream msdata)
        {
            // The single byte type sits between the two uints, so it must be read after id and
            // before newSkill.
            code = proto_util.readUShort(msdata);
            id = proto_util.readUInt(msdata);
            type = proto_util.readUByte(msdata);
            newSkill = proto_util.readUInt(msdata);
        }

        
    }

    public class TrumpUpgradeSkillMsg_38_5 : BaseProto
    {
        public ushort code = 0;
        public uint id = 0;
        public uint skillId = 0;

        public TrumpUpgradeSkillMsg_38_5()
        {
        }

        public new static int getCode()
        {
            return 9733;
        }

        public override void read(MemoryStream msdata)
        {
            // Reads code, id and skillId, the same three-field layout as the reset-skill message.
            code = proto_util.readUShort(msdata);
            id = proto_util.readUInt(msdata);
            skillId = proto_util.readUInt(msdata);
        }

        
    }

    public class TrumpUseGroupMsg_38_24 : BaseProto
    {
        public ushort code = 0;
        public byte group = 0;

        public TrumpUseGroupMsg_38_24()
        {
        }

        public new static int getCode()
        {
            return 9752;
        }

        public override void read(MemoryStream msdata)
        {
            // Reads the ushort code, then one byte for group.
            code = proto_util.readUShort(msdata);
            group = proto_util.readUByte(msdata);
        }

        
    }

    public class TrumpUseSetMsg_38_24 : BaseProto
    {
        public ushort code = 0;
        public byte group = 0;
        public byte set = 0;

        public TrumpUseSetMsg_38_24()
        {
        }

        public new static int getCode()
        {
            return 9752;
        }

        public override void read(MemoryStream msdata)
        {
            // Reads code and group as the use-group message does, then one more byte for set.
            code = proto_util.readUShort(msdata);
            group = proto_util.readUByte(msdata);
            set = proto_util.readUByte(msdata);
        }

        
    }

    public class MedicineInfoMsg_39_1 : BaseProto
    {
        public uint fightPoint = 0;
        public List<PCustomDataType.PMedicine> list = new List<PCustomDataType.PMedicine>();

        public MedicineInfoMsg_39_1()
        {
        }

        public new static int getCode()
        {
            return 9985;
        }

        public override void read(MemoryStream msdata)
        {
            // fightPoint is read as a uint here, whereas MapAttrUpdateMsg reads its fightPoint as
            // a ulong.
            fightPoint = proto_util.readUInt(msdata);
            PCustomDataType.PMedicine.readLoop(msdata, list);
        }

        
    }

    public class MedicineOneKeyUpgradeMsg_39_3 : BaseProto
    {
        public uint fightPoint = 0;
        public List<PCustomDataType.PMedicine> list = new List<PCustomDataType.PMedicine>();

        public MedicineOneKeyUpgradeMsg_39_3()
        {
        }

        public new static int getCode()
        {
            return 9987;
        }

        public override void read(MemoryStream msdata)
        {
            // Same layout as MedicineInfoMsg_39_1: a uint fightPoint, then the PMedicine list.
            fightPoint = proto_util.readUInt(msdata);
            PCustomDataType.PMedicine.readLoop(msdata, list);
        }

        
    }

    public class MedicinePurifyMsg_39_4 : BaseProto
    {
        public ushort code = 0;
        public uint fightPoint = 0;
        public List<PCustomDataType.PMedicine> list = new List<PCustomDataType.PMedicine>();

        public MedicinePurifyMsg_39_4()
        {
        }

        public new static int getCode()
        {
            return 9988;
        }

        public override void read(MemoryStream msdata)
        {
            // code comes first here and then fightPoint, unlike the 39_1 and 39_3 messages, which
            // open with fightPoint.
            code = proto_util.readUShort(msdata);
            fightPoint = proto_util.readUInt(msdata);
            PCustomDataType.PMedicine.readLoop(msdata, list);
        }

        
    }

    public class MedicineUpgradeMsg_39_2 : BaseProto
    {
        public ushort code = 0;
        public uint fightPoint = 0;
        /// <summary>
        /// Created when the field is initialized and never reassigned in this class, so read can
        /// call medicine.read on it directly.
        /// </summary>
        public PCustomDataType.PMedicine medicine = new PCustomDataType.PMedicine();

        public MedicineUpgradeMsg_39_2()
        {
        }

        public new static int getCode()
        {
            return 9986;
        }

        public override void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            fightPoint = proto_util.readUInt(msdata);
            // The single PMedicine is filled in place by its own read, continuing from where
            // fightPoint left the stream.
            medicine.read(msdata);
        }

        
    }


    public class MapAttrUpdateMsg_4_47 : BaseProto
    {
        public ulong roleId = 0;
        public ulong fightPoint = 0;
        public List<PCustomDataType.PAttrPiece> list = new List<PCustomDataType.PAttrPiece>();

        public MapAttrUpdateMsg_4_47()
        {
        }

        public new static int getCode()
        {
            // 1071 is 4 * 256 + 47, matching the 4_47 suffix.
            return 1071;
        }

        public override void read(MemoryStream msdata)
        {
            // Same guard as the pet HP message. On failure roleId and fightPoint stay at their
            // current values, which are 0 on a fresh instance, and list is untouched.
            if(!proto_util.IsChecksumValid(msdata))
            {
                return;
            }

            // roleId and fightPoint are both ulong and come before the attribute entries, which
            // PAttrPiece.readLoop reads last.
            roleId = proto_util.readULong(msdata);
            fightPoint = proto_util.readULong(msdata);
            PCustomDataType.PAttrPiece.readLoop(msdata, list);
        }

        
    }
}
