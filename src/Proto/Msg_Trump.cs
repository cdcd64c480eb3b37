/*
 * Decodes trump-related messages from a MemoryStream, one class per message, each reading its
 * public fields in declaration order through proto_util. Each class's static getCode returns
 * 38*256 plus the second number in its class name, for example 38*256+9 = 9737. Several classes
 * share a code: 9732, 9734 and 9735 each belong to more than one class with a different byte
 * layout. Most payloads start with a two-byte code field, which is read from the stream and is
 * separate from the static getCode value. List and nested fields are created in constructors so
 * that read can fill them directly.
 */
using System.IO;
using System.Collections.Generic;

namespace Proto {
/// <summary>
/// Payload layout is a ushort code followed by a looped sequence of PTrumpSetInfo entries.
/// </summary>
public class TrumpActiveMsg_38_9 : BaseProto {
    public ushort code;
    public List<PCustomDataType.PTrumpSetInfo> trumpList;
    public TrumpActiveMsg_38_9() {
        // The list must exist before read runs, because PTrumpSetInfo.readLoop is handed this
        // instance to fill rather than returning a new one.
        trumpList = new List<PCustomDataType.PTrumpSetInfo>();
    }
    /// <summary>
    /// 38*256 = 9728, plus 9 from the _38_9 suffix, gives 9737; every getCode in this file follows
    /// the same pattern.
    /// </summary>
    public static int getCode() {
        return 9737;
    }
    /// <summary>
    /// Fields must be read in exactly this order, because each proto_util call consumes bytes from
    /// the current stream position.
    /// </summary>
    public void read(MemoryStream msdata) {
        code = proto_util.readUShort(msdata);
        PCustomDataType.PTrumpSetInfo.readLoop(msdata, trumpList);
    }
}
public class TrumpAddExpMsg_38_11 : BaseProto {
    public ushort code;
    public uint id;
    public TrumpAddExpMsg_38_11() {
    }
    public static int getCode() {
        return 9739;
    }
    /// <summary>
    /// Reads a two-byte code, then a four-byte id, which is six bytes in all.
    /// </summary>
    public void read(MemoryStream msdata) {
        code = proto_util.readUShort(msdata);
        id = proto_util.readUInt(msdata);
    }
}
public class TrumpAddTrumpPointMsg_38_10 : BaseProto {
    public ushort code;
    public TrumpAddTrumpPointMsg_38_10() {
    }
    public static int getCode() {
        return 9738;
    }
    public void read(MemoryStream msdata) {
        code = proto_util.readUShort(msdata);
    }
}
/// <summary>
/// Shares code 9735 with TrumpAdjustSetMsg_38_7, but its payload has no set byte and carries the
/// assists as plain uints.
/// </summary>
public class TrumpAdjustAssistMsg_38_7 : BaseProto {
    public ushort code;
    public uint mainId;
    public List<uint> assist;
    public TrumpAdjustAssistMsg_38_7() {
        assist = new List<uint>();
    }
    public static int getCode() {
        return 9735;
    }
    /// <summary>
    /// The assist ids follow mainId as a looped run of uints read by readLoopUInt into the
    /// preallocated list.
    /// </summary>
    public void read(MemoryStream msdata) {
        code = proto_util.readUShort(msdata);
        mainId = proto_util.readUInt(msdata);
        proto_util.readLoopUInt(msdata, assist);
    }
}
/// <summary>
/// Same code 9735 as TrumpAdjustAssistMsg_38_7, but it reads a one-byte set after code and decodes
/// assists as PKeyValue pairs, so the two classes interpret the same bytes differently.
/// </summary>
public class TrumpAdjustSetMsg_38_7 : BaseProto {
    public ushort code;
    public byte set;
    public uint mainId;
    public List<PCustomDataType.PKeyValue> assistList;
    public TrumpAdjustSetMsg_38_7() {
        assistList = new List<PCustomDataType.PKeyValue>();
    }
    public static int getCode() {
        return 9735;
    }
    public void read(MemoryStream msdata) {
        code = proto_util.readUShort(msdata);
        set = proto_util.readUByte(msdata);
        mainId = proto_util.readUInt(msdata);
        PCustomDataType.PKeyValue.readLoop(msdata, assistList);
    }
}
/// <summary>
/// Has no leading code field; the payload is just two single bytes.
/// </summary>
public class TrumpArrayOpenIdMsg_38_23 : BaseProto {
    public byte group;
    public byte set;
    public TrumpArrayOpenIdMsg_38_23() {
    }
    public static int getCode() {
        return 9751;
    }
    public void read(MemoryStream msdata) {
        group = proto_util.readUByte(msdata);
        set = proto_util.readUByte(msdata);
    }
}
/// <summary>
/// The payload is guarded by a checksum check before any field is decoded.
/// </summary>
public class TrumpBattleListMsg_38_13 : BaseProto {
    public uint mapId;
    public byte nowGroup;
    public List<PCustomDataType.PTrumpSetInfo> list;
    public TrumpBattleListMsg_38_13() {
        list = new List<PCustomDataType.PTrumpSetInfo>();
    }
    public static int getCode() {
        return 9741;
    }
    public void read(MemoryStream msdata) {
        // When IsChecksumValid reports failure, read returns early, so mapId and nowGroup keep
        // their defaults of 0 and list keeps whatever it held before.
        if(!proto_util.IsChecksumValid(msdata))
            return;
        mapId = proto_util.readUInt(msdata);
        nowGroup = proto_util.readUByte(msdata);
        PCustomDataType.PTrumpSetInfo.readLoop(msdata, list);
    }
}
/// <summary>
/// Shares code 9732 with TrumpImproveQualityMsg_38_4, but here quality is a two-byte ushort, so its
/// payload is eight bytes rather than seven.
/// </summary>
public class TrumpBreakThroughMsg_38_4 : BaseProto {
    public ushort code;
    public uint id;
    public ushort quality;
    public TrumpBreakThroughMsg_38_4() {
    }
    public static int getCode() {
        return 9732;
    }
    public void read(MemoryStream msdata) {
        code = proto_util.readUShort(msdata);
        id = proto_util.readUInt(msdata);
        quality = proto_util.readUShort(msdata);
    }
}
/// <summary>
/// Shares code 9734 with TrumpEmbedItemMsg_38_6 and TrumpLevelUpMsg_38_6; it reads a ushort level
/// and then a one-byte quality after id.
/// </summary>
public class TrumpBreakThroughMsg_38_6 : BaseProto {
    public ushort code;
    public uint id;
    public ushort level;
    public byte quality;
    public TrumpBreakThroughMsg_38_6() {
    }
    public static int getCode() {
        return 9734;
    }
    public void read(MemoryStream msdata) {
        code = proto_util.readUShort(msdata);
        id = proto_util.readUInt(msdata);
        level = proto_util.readUShort(msdata);
        quality = proto_util.readUByte(msdata);
    }
}
public class TrumpBuyPointMsg_38_12 : BaseProto {
    public ushort code;
    public TrumpBuyPointMsg_38_12() {
    }
    public static int getCode() {
        return 9740;
    }
    public void read(MemoryStream msdata) {
        code = proto_util.readUShort(msdata);
    }
}
public class TrumpCallMarkMsg_38_28 : BaseProto {
    public ushort code;
    public uint id;
    public ushort markId;
    public TrumpCallMarkMsg_38_28() {
    }
    public static int getCode() {
        return 9756;
    }
    public void read(MemoryStream msdata) {
        code = proto_util.readUShort(msdata);
        id = proto_util.readUInt(msdata);
        markId = proto_util.readUShort(msdata);
    }
}
/// <summary>
/// Extends the TrumpCallMarkMsg_38_28 layout with two more ushorts, time and markSoul, read after
/// markId, giving 12 bytes in all.
/// </summary>
public class TrumpCallMarkTenMsg_38_33 : BaseProto {
    public ushort code;
    public uint id;
    public ushort markId;
    public ushort time;
    public ushort markSoul;
    public TrumpCallMarkTenMsg_38_33() {
    }
    public static int getCode() {
        return 9761;
    }
    public void read(MemoryStream msdata) {
        code = proto_util.readUShort(msdata);
        id = proto_util.readUInt(msdata);
        markId = proto_util.readUShort(msdata);
        time = proto_util.readUShort(msdata);
        markSoul = proto_util.readUShort(msdata);
    }
}
/// <summary>
/// Carries no fields; it exists only so that code 9748 maps to a type.
/// </summary>
public class TrumpChangeArrayMsg_38_20 : BaseProto {
    public TrumpChangeArrayMsg_38_20() {
    }
    public static int getCode() {
        return 9748;
    }
    /// <summary>
    /// Consumes no bytes from the stream.
    /// </summary>
    public void read(MemoryStream msdata) {
    }
}
public class TrumpChangeArrayMsg_38_24 : BaseProto {
    public ushort code;
    public byte type;
    public List<uint> list;
    public TrumpChangeArrayMsg_38_24() {
        list = new List<uint>();
    }
    public static int getCode() {
        return 9752;
    }
    public void read(MemoryStream msdata) {
        code = proto_util.readUShort(msdata);
        type = proto_util.readUByte(msdata);
        proto_util.readLoopUInt(msdata, list);
    }
}
public class TrumpChangeNameMsg_38_25 : BaseProto {
    public ushort code;
    public uint id;
    public string name;
    public TrumpChangeNameMsg_38_25() {
        // name starts as an empty string rather than null, so it is non-null even if read is never
        // called.
        name = string.Empty;
    }
    public static int getCode() {
        return 9753;
    }
    public void read(MemoryStream msdata) {
        code = proto_util.readUShort(msdata);
        id = proto_util.readUInt(msdata);
        name = proto_util.readString(msdata);
    }
}
public class TrumpCheckChnameMsg_38_26 : BaseProto {
    public ushort code;
    public TrumpCheckChnameMsg_38_26() {
    }
    public static int getCode() {
        return 9754;
    }
    public void read(MemoryStream msdata) {
        code = proto_util.readUShort(msdata);
    }
}
/// <summary>
/// Third class on code 9734; after id it reads a one-byte pos and a four-byte itemId.
/// </summary>
public class TrumpEmbedItemMsg_38_6 : BaseProto {
    public ushort code;
    public uint id;
    public byte pos;
    public uint itemId;
    public TrumpEmbedItemMsg_38_6() {
    }
    public static int getCode() {
        return 9734;
    }
    public void read(MemoryStream msdata) {
        code = proto_util.readUShort(msdata);
        id = proto_util.readUInt(msdata);
        pos = proto_util.readUByte(msdata);
        itemId = proto_util.readUInt(msdata);
    }
}
public class TrumpEquipUpgradeMsg_38_38 : BaseProto {
    public ushort code;
    public uint id;
    public TrumpEquipUpgradeMsg_38_38() {
    }
    public static int getCode() {
        return 9766;
    }
    public void read(MemoryStream msdata) {
        code = proto_util.readUShort(msdata);
        id = proto_util.readUInt(msdata);
    }
}
public class TrumpEvolveMsg_38_3 : BaseProto {
    public ushort code;
    public uint id;
    public byte evolution;
    public TrumpEvolveMsg_38_3() {
    }
    public static int getCode() {
        return 9731;
    }
    public void read(MemoryStream msdata) {
        code = proto_util.readUShort(msdata);
        id = proto_util.readUInt(msdata);
        evolution = proto_util.readUByte(msdata);
    }
}
/// <summary>
/// trumpId is read as a two-byte ushort here, while the other classes read their id as a four-byte
/// uint.
/// </summary>
public class TrumpGenerateMsg_38_2 : BaseProto {
    public ushort code;
    public ushort trumpId;
    public TrumpGenerateMsg_38_2() {
    }
    public static int getCode() {
        return 9730;
    }
    public void read(MemoryStream msdata) {
        code = proto_util.readUShort(msdata);
        trumpId = proto_util.readUShort(msdata);
    }
}
public class TrumpGetShowMsg_38_22 : BaseProto {
    public ushort code;
    public PCustomDataType.PTrump trumpInfo;
    public TrumpGetShowMsg_38_22() {
        // trumpInfo is allocated up front because read decodes into this existing object instead
        // of replacing it.
        trumpInfo = new PCustomDataType.PTrump();
    }
    public static int getCode() {
        return 9750;
    }
    public void read(MemoryStream msdata) {
        code = proto_util.readUShort(msdata);
        trumpInfo.read(msdata);
    }
}
/// <summary>
/// Same code 9732 as TrumpBreakThroughMsg_38_4, but quality here is a single byte.
/// </summary>
public class TrumpImproveQualityMsg_38_4 : BaseProto {
    public ushort code;
    public uint id;
    public byte quality;
    public TrumpImproveQualityMsg_38_4() {
    }
    public static int getCode() {
        return 9732;
    }
    public void read(MemoryStream msdata) {
        code = proto_util.readUShort(msdata);
        id = proto_util.readUInt(msdata);
        quality = proto_util.readUByte(msdata);
    }
}
public class TrumpInfoMsg_38_1 : BaseProto {
    /// <summary>
    /// The payload starts with a bool flag rather than a code, followed by a looped list of PTrump
    /// records.
    /// </summary>
    public bool isUpdate;
    public List<PCustomDataType.PTrump> list;
    public TrumpInfoMsg_38_1() {
        list = new List<PCustomDataType.PTrump>();
    }
    public static int getCode() {
        return 9729;
    }
    public void read(MemoryStream msdata) {
        isUpdate = proto_util.readBool(msdata);
        PCustomDataType.PTrump.readLoop(msdata, list);
    }
}
public class TrumpInlayEquipMsg_38_35 : BaseProto {
    public ushort code;
    public uint id;
    public TrumpInlayEquipMsg_38_35() {
    }
    public static int getCode() {
        return 9763;
    }
    public void read(MemoryStream msdata) {
        code = proto_util.readUShort(msdata);
        id = proto_util.readUInt(msdata);
    }
}
public class TrumpInlayMarkMsg_38_30 : BaseProto {
    public ushort code;
    public uint id;
    public TrumpInlayMarkMsg_38_30() {
    }
    public static int getCode() {
        return 9758;
    }
    public void read(MemoryStream msdata) {
        code = proto_util.readUShort(msdata);
        id = proto_util.readUInt(msdata);
    }
}
/// <summary>
/// Also uses code 9734; its layout is code, id and a ushort level, with no trailing quality byte.
/// </summary>
public class TrumpLevelUpMsg_38_6 : BaseProto {
    public ushort code;
    public uint id;
    public ushort level;
    public TrumpLevelUpMsg_38_6() {
    }
    public static int getCode() {
        return 9734;
    }
    public void read(MemoryStream msdata) {
        code = proto_util.readUShort(msdata);
        id = proto_util.readUInt(msdata);
        level = proto_util.readUShort(msdata);
    }
}
/// <summary>
/// Has no code field; both values are two-byte ushorts read in the order remainTime, then price.
/// </summary>
public class TrumpMarksInfoMsg_38_27 : BaseProto {
    public ushort remainTime;
    public ushort price;
    public TrumpMarksInfoMsg_38_27() {
    }
    public static int getCode() {
        return 9755;
    }
    public void read(MemoryStream msdata) {
        remainTime = proto_util.readUShort(msdata);
        price = proto_util.readUShort(msdata);
    }
}
public class TrumpOneKeyInlayMsg_38_37 : BaseProto {
    public ushort code;
    public uint id;
    /// <summary>
    /// opt is a single byte read after id; its meaning is not set by this class.
    /// </summary>
    public byte opt;
    public TrumpOneKeyInlayMsg_38_37() {
    }
    public static int getCode() {
        return 9765;
    }
    public void read(MemoryStream msdata) {
        code = proto_util.readUShort(msdata);
        id = proto_util.readUInt(msdata);
        opt = proto_util.readUByte(msdata);
    }
}
public class TrumpOneKeyLevelUpMsg_38_39 : BaseProto {
    public ushort code;
    public uint id;
    public ushort level;
    public TrumpOneKeyLevelUpMsg_38_39() {
    }
    public static int getCode() {
        return 9767;
    }
    /// <summary>
    /// Same field layout as TrumpLevelUpMsg_38_6 (code, id, ushort level) but under its own code,
    /// 9767.
    /// </summary>
    public void read(MemoryStream msdata) {
        code = proto_util.readUShort(msdata);
        id = proto_util.readUInt(msdata);
        level = proto_util.readUShort(msdata);
    }
}
}
