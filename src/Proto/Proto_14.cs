/*
 * Turns binary payloads read from a MemoryStream into message objects whose public fields hold the
 * decoded values. Each class pairs a static getCode, which returns a fixed default code, with an
 * instance read that calls proto_util readers in a fixed order and hands nested records or lists
 * to PCustomDataType types. Every constructor, getCode and read first checks its class's static
 * XLua DelegateBridge; when that bridge is set, the call goes to it and the built-in body is
 * skipped. Each default code in this file equals 3584 (14 × 256) plus the second number in the
 * class name suffix. Classes with nested records or lists create them in the constructor before
 * the ctor bridge runs, so read and any hotfix constructor find them non-null.
 */
using System.Collections.Generic;
using System.IO;
using XLua;

namespace Proto {
    /// <summary>
    /// The built-in decoding fills only a ushort code.
    /// </summary>
    public class SmeltRefeshRingAttrMsg_14_44 : BaseProto {
        public ushort code;
        /// <summary>
        /// These static bridges belong to this class alone and are shared by all of its instances;
        /// when one is non-null it replaces the constructor, getCode or read body.
        /// </summary>
        static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_getCode;
        private static DelegateBridge __Hotfix0_read;

        /// <summary>
        /// There are no fields to allocate, so construction does nothing unless the ctor bridge is
        /// set, in which case the bridge receives the new instance.
        /// </summary>
        public SmeltRefeshRingAttrMsg_14_44() {
            DelegateBridge c_ctor_Hotfix = SmeltRefeshRingAttrMsg_14_44._c__Hotfix0_ctor;
            if (c_ctor_Hotfix != null) {
                c_ctor_Hotfix.__Gen_Delegate_Imp13(this);
            }
        }

        /// <summary>
        /// The bridge field is read on every call, so a bridge that is set later takes effect on
        /// the next call without any cached value.
        /// </summary>
        public static int getCode() {
            DelegateBridge getCode_Hotfix = SmeltRefeshRingAttrMsg_14_44.__Hotfix0_getCode;
            int result;
            if (getCode_Hotfix != null) {
                result = getCode_Hotfix.__Gen_Delegate_Imp22();
            } else {
                // 3628 = 3584 + 44. This value is returned only when no getCode bridge is set.
                result = 3628;
            }
            return result;
        }

        /// <summary>
        /// When the read bridge is set it receives both the instance and the stream, and the
        /// built-in decoding is skipped entirely, so the hotfix alone must fill the fields.
        /// </summary>
        public void read(MemoryStream msdata) {
            DelegateBridge read_Hotfix = SmeltRefeshRingAttrMsg_14_44.__Hotfix0_read;
            if (read_Hotfix != null) {
                read_Hotfix.__Gen_Delegate_Imp21(this, msdata);
            } else {
                // Without a hotfix only the code is taken from msdata; nothing after it is
                // consumed by this method.
                this.code = proto_util.readUShort(msdata);
            }
        }
    }
    /// <summary>
    /// Carries a variable-length list of PKeyValue entries and has no code field.
    /// </summary>
    public class SmeltRefineAddRateMsg_14_35 : BaseProto {
        public SmeltRefineAddRateMsg_14_35() {
            // Created before the ctor bridge runs, so a hotfix constructor and the later read both
            // see a non-null list.
            list = new List<PCustomDataType.PKeyValue>();
            // This null-conditional call does the same check that the other constructors write out
            // with an if.
            SmeltRefineAddRateMsg_14_35._c__Hotfix0_ctor?.__Gen_Delegate_Imp13(this);
        }

        public static int getCode() {
            DelegateBridge getCode_Hotfix = SmeltRefineAddRateMsg_14_35.__Hotfix0_getCode;
            int result;
            if (getCode_Hotfix != null) {
                result = getCode_Hotfix.__Gen_Delegate_Imp22();
            } else {
                // 3619 = 3584 + 35.
                result = 3619;
            }
            return result;
        }

        public void read(MemoryStream msdata) {
            DelegateBridge read_Hotfix = SmeltRefineAddRateMsg_14_35.__Hotfix0_read;
            if (read_Hotfix != null) {
                read_Hotfix.__Gen_Delegate_Imp21(this, msdata);
            } else {
                // The number of entries taken from msdata is decided inside
                // PCustomDataType.PKeyValue.readLoop, not here.
                PCustomDataType.PKeyValue.readLoop(msdata, this.list);
            }
        }

        /// <summary>
        /// read passes this reference by value, so readLoop can change the list's contents but
        /// cannot replace the field itself.
        /// </summary>
        public List<PCustomDataType.PKeyValue> list;
        static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_getCode;
        private static DelegateBridge __Hotfix0_read;
    }
    /// <summary>
    /// Decodes five values (code, pos, refineStar, state and addRate) in the same order as the
    /// declarations.
    /// </summary>
    public class SmeltRefineMsg_14_3 : BaseProto {
        public ushort code;

        public uint pos;

        public ushort refineStar;

        public byte state;

        public uint addRate;
        static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_getCode;
        private static DelegateBridge __Hotfix0_read;

        public SmeltRefineMsg_14_3() {
            DelegateBridge c_ctor_Hotfix = SmeltRefineMsg_14_3._c__Hotfix0_ctor;
            if (c_ctor_Hotfix != null) {
                c_ctor_Hotfix.__Gen_Delegate_Imp13(this);
            }
        }

        public static int getCode() {
            DelegateBridge getCode_Hotfix = SmeltRefineMsg_14_3.__Hotfix0_getCode;
            int result;
            if (getCode_Hotfix != null) {
                result = getCode_Hotfix.__Gen_Delegate_Imp22();
            } else {
                // 3587 = 3584 + 3.
                result = 3587;
            }
            return result;
        }

        public void read(MemoryStream msdata) {
            DelegateBridge read_Hotfix = SmeltRefineMsg_14_3.__Hotfix0_read;
            if (read_Hotfix != null) {
                read_Hotfix.__Gen_Delegate_Imp21(this, msdata);
            } else {
                // The order of these calls fixes the stream layout. Inserting or removing a read
                // moves every value after it into a different field.
                this.code = proto_util.readUShort(msdata);
                this.pos = proto_util.readUInt(msdata);
                this.refineStar = proto_util.readUShort(msdata);
                this.state = proto_util.readUByte(msdata);
                this.addRate = proto_util.readUInt(msdata);
            }
        }
    }
    /// <summary>
    /// The field named list holds a single PEquipAppraise record, not a collection. It follows a
    /// ushort code.
    /// </summary>
    public class SmeltRefreshRingStrenAttrMsg_14_42 : BaseProto {
        public ushort code;

        public PCustomDataType.PEquipAppraise list;
        static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_getCode;
        private static DelegateBridge __Hotfix0_read;

        public SmeltRefreshRingStrenAttrMsg_14_42() {
            // read calls list.read on this instance directly, so the field must be non-null when
            // read runs. It is created here, before the ctor bridge.
            list = new PCustomDataType.PEquipAppraise();
            DelegateBridge c_ctor_Hotfix = SmeltRefreshRingStrenAttrMsg_14_42._c__Hotfix0_ctor;
            if (c_ctor_Hotfix != null) {
                c_ctor_Hotfix.__Gen_Delegate_Imp13(this);
            }
        }

        public static int getCode() {
            DelegateBridge getCode_Hotfix = SmeltRefreshRingStrenAttrMsg_14_42.__Hotfix0_getCode;
            int result;
            if (getCode_Hotfix != null) {
                result = getCode_Hotfix.__Gen_Delegate_Imp22();
            } else {
                // 3626 = 3584 + 42. SmeltRingStrenRefreshAttrMsg_14_42 returns the same default,
                // but its read starts with a byte pos and then loops over records.
                result = 3626;
            }
            return result;
        }

        public void read(MemoryStream msdata) {
            DelegateBridge read_Hotfix = SmeltRefreshRingStrenAttrMsg_14_42.__Hotfix0_read;
            if (read_Hotfix != null) {
                read_Hotfix.__Gen_Delegate_Imp21(this, msdata);
            } else {
                // The code comes first. The nested record then decodes itself from the same
                // stream.
                this.code = proto_util.readUShort(msdata);
                this.list.read(msdata);
            }
        }
    }
    /// <summary>
    /// Decodes a ushort code followed by a uint id.
    /// </summary>
    public class SmeltRemoveMsg_14_22 : BaseProto {
        public ushort code;

        public uint id;
        static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_getCode;
        private static DelegateBridge __Hotfix0_read;

        public SmeltRemoveMsg_14_22() {
            DelegateBridge c_ctor_Hotfix = SmeltRemoveMsg_14_22._c__Hotfix0_ctor;
            if (c_ctor_Hotfix != null) {
                c_ctor_Hotfix.__Gen_Delegate_Imp13(this);
            }
        }

        public static int getCode() {
            DelegateBridge getCode_Hotfix = SmeltRemoveMsg_14_22.__Hotfix0_getCode;
            int result;
            if (getCode_Hotfix != null) {
                result = getCode_Hotfix.__Gen_Delegate_Imp22();
            } else {
                // 3606 = 3584 + 22.
                result = 3606;
            }
            return result;
        }

        public void read(MemoryStream msdata) {
            DelegateBridge read_Hotfix = SmeltRemoveMsg_14_22.__Hotfix0_read;
            if (read_Hotfix != null) {
                read_Hotfix.__Gen_Delegate_Imp21(this, msdata);
            } else {
                this.code = proto_util.readUShort(msdata);
                this.id = proto_util.readUInt(msdata);
            }
        }
    }
    /// <summary>
    /// Unlike SmeltRefreshRingStrenAttrMsg_14_42, this class has no code field. It reads a byte pos
    /// and then a list of PEquipAppraise records.
    /// </summary>
    public class SmeltRingStrenRefreshAttrMsg_14_42 : BaseProto {
        public SmeltRingStrenRefreshAttrMsg_14_42() {
            // Created before the ctor bridge so that readLoop always receives a list instance.
            list = new List<PCustomDataType.PEquipAppraise>();
            SmeltRingStrenRefreshAttrMsg_14_42._c__Hotfix0_ctor?.__Gen_Delegate_Imp13(this);
        }

        public static int getCode() {
            DelegateBridge getCode_Hotfix = SmeltRingStrenRefreshAttrMsg_14_42.__Hotfix0_getCode;
            int result;
            if (getCode_Hotfix != null) {
                result = getCode_Hotfix.__Gen_Delegate_Imp22();
            } else {
                // 3626 = 3584 + 42, the same default as SmeltRefreshRingStrenAttrMsg_14_42.
                result = 3626;
            }
            return result;
        }

        public void read(MemoryStream msdata) {
            DelegateBridge read_Hotfix = SmeltRingStrenRefreshAttrMsg_14_42.__Hotfix0_read;
            if (read_Hotfix != null) {
                read_Hotfix.__Gen_Delegate_Imp21(this, msdata);
            } else {
                // pos is read before the loop because the records come after it in the stream.
                this.pos = proto_util.readUByte(msdata);
                PCustomDataType.PEquipAppraise.readLoop(msdata, this.list);
            }
        }

        public byte pos;

        public List<PCustomDataType.PEquipAppraise> list;
        static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_getCode;
        private static DelegateBridge __Hotfix0_read;
    }
    /// <summary>
    /// Decodes a single uint named n. There is no code field.
    /// </summary>
    public class SmeltRingStrenTimesMsg_14_41 : BaseProto {
        public uint n;
        static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_getCode;
        private static DelegateBridge __Hotfix0_read;

        public SmeltRingStrenTimesMsg_14_41() {
            DelegateBridge c_ctor_Hotfix = SmeltRingStrenTimesMsg_14_41._c__Hotfix0_ctor;
            if (c_ctor_Hotfix != null) {
                c_ctor_Hotfix.__Gen_Delegate_Imp13(this);
            }
        }

        public static int getCode() {
            DelegateBridge getCode_Hotfix = SmeltRingStrenTimesMsg_14_41.__Hotfix0_getCode;
            int result;
            if (getCode_Hotfix != null) {
                result = getCode_Hotfix.__Gen_Delegate_Imp22();
            } else {
                // 3625 = 3584 + 41.
                result = 3625;
            }
            return result;
        }

        public void read(MemoryStream msdata) {
            DelegateBridge read_Hotfix = SmeltRingStrenTimesMsg_14_41.__Hotfix0_read;
            if (read_Hotfix != null) {
                read_Hotfix.__Gen_Delegate_Imp21(this, msdata);
            } else {
                this.n = proto_util.readUInt(msdata);
            }
        }
    }
    /// <summary>
    /// Same layout as SmeltRemoveMsg_14_22 and SmeltUpgradeStarMsg_14_8: a ushort code, then a uint
    /// id.
    /// </summary>
    public class SmeltSavePolishMsg_14_12 : BaseProto {
        public ushort code;

        public uint id;
        static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_getCode;
        private static DelegateBridge __Hotfix0_read;

        public SmeltSavePolishMsg_14_12() {
            DelegateBridge c_ctor_Hotfix = SmeltSavePolishMsg_14_12._c__Hotfix0_ctor;
            if (c_ctor_Hotfix != null) {
                c_ctor_Hotfix.__Gen_Delegate_Imp13(this);
            }
        }

        public static int getCode() {
            DelegateBridge getCode_Hotfix = SmeltSavePolishMsg_14_12.__Hotfix0_getCode;
            int result;
            if (getCode_Hotfix != null) {
                result = getCode_Hotfix.__Gen_Delegate_Imp22();
            } else {
                // 3596 = 3584 + 12.
                result = 3596;
            }
            return result;
        }

        public void read(MemoryStream msdata) {
            DelegateBridge read_Hotfix = SmeltSavePolishMsg_14_12.__Hotfix0_read;
            if (read_Hotfix != null) {
                read_Hotfix.__Gen_Delegate_Imp21(this, msdata);
            } else {
                this.code = proto_util.readUShort(msdata);
                this.id = proto_util.readUInt(msdata);
            }
        }
    }
    /// <summary>
    /// Decodes one uint soul value. There is no code field.
    /// </summary>
    public class SmeltSoulMsg_14_18 : BaseProto {
        public uint soul;
        static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_getCode;
        private static DelegateBridge __Hotfix0_read;

        public SmeltSoulMsg_14_18() {
            DelegateBridge c_ctor_Hotfix = SmeltSoulMsg_14_18._c__Hotfix0_ctor;
            if (c_ctor_Hotfix != null) {
                c_ctor_Hotfix.__Gen_Delegate_Imp13(this);
            }
        }

        public static int getCode() {
            DelegateBridge getCode_Hotfix = SmeltSoulMsg_14_18.__Hotfix0_getCode;
            int result;
            if (getCode_Hotfix != null) {
                result = getCode_Hotfix.__Gen_Delegate_Imp22();
            } else {
                // 3602 = 3584 + 18.
                result = 3602;
            }
            return result;
        }

        public void read(MemoryStream msdata) {
            DelegateBridge read_Hotfix = SmeltSoulMsg_14_18.__Hotfix0_read;
            if (read_Hotfix != null) {
                read_Hotfix.__Gen_Delegate_Imp21(this, msdata);
            } else {
                this.soul = proto_util.readUInt(msdata);
            }
        }
    }
    /// <summary>
    /// Decodes code, a byte pos, a bool result, stren and strenRate, in declaration order.
    /// </summary>
    public class SmeltStrenMsg_14_1 : BaseProto {
        public ushort code;

        public byte pos;

        /// <summary>
        /// This instance field shares its name with the local result in getCode. getCode is static
        /// and cannot reach it, so the two never mix.
        /// </summary>
        public bool result;

        public ushort stren;

        public byte strenRate;
        static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_getCode;
        private static DelegateBridge __Hotfix0_read;

        public SmeltStrenMsg_14_1() {
            DelegateBridge c_ctor_Hotfix = SmeltStrenMsg_14_1._c__Hotfix0_ctor;
            if (c_ctor_Hotfix != null) {
                c_ctor_Hotfix.__Gen_Delegate_Imp13(this);
            }
        }

        public static int getCode() {
            DelegateBridge getCode_Hotfix = SmeltStrenMsg_14_1.__Hotfix0_getCode;
            int result;
            if (getCode_Hotfix != null) {
                result = getCode_Hotfix.__Gen_Delegate_Imp22();
            } else {
                // 3585 = 3584 + 1, the lowest default in this file.
                result = 3585;
            }
            return result;
        }

        public void read(MemoryStream msdata) {
            DelegateBridge read_Hotfix = SmeltStrenMsg_14_1.__Hotfix0_read;
            if (read_Hotfix != null) {
                read_Hotfix.__Gen_Delegate_Imp21(this, msdata);
            } else {
                this.code = proto_util.readUShort(msdata);
                this.pos = proto_util.readUByte(msdata);
                // A bool is read at this point, between pos and stren. Keep it in place so that
                // stren and strenRate line up.
                this.result = proto_util.readBool(msdata);
                this.stren = proto_util.readUShort(msdata);
                this.strenRate = proto_util.readUByte(msdata);
            }
        }
    }
    /// <summary>
    /// Decodes only a ushort code, like SmeltRefeshRingAttrMsg_14_44 and SmeltUpgradeMarkMsg_14_17.
    /// </summary>
    public class SmeltStrenRingMsg_14_43 : BaseProto {
        public ushort code;
        static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_getCode;
        private static DelegateBridge __Hotfix0_read;

        public SmeltStrenRingMsg_14_43() {
            DelegateBridge c_ctor_Hotfix = SmeltStrenRingMsg_14_43._c__Hotfix0_ctor;
            if (c_ctor_Hotfix != null) {
                c_ctor_Hotfix.__Gen_Delegate_Imp13(this);
            }
        }

        public static int getCode() {
            DelegateBridge getCode_Hotfix = SmeltStrenRingMsg_14_43.__Hotfix0_getCode;
            int result;
            if (getCode_Hotfix != null) {
                result = getCode_Hotfix.__Gen_Delegate_Imp22();
            } else {
                // 3627 = 3584 + 43.
                result = 3627;
            }
            return result;
        }

        public void read(MemoryStream msdata) {
            DelegateBridge read_Hotfix = SmeltStrenRingMsg_14_43.__Hotfix0_read;
            if (read_Hotfix != null) {
                read_Hotfix.__Gen_Delegate_Imp21(this, msdata);
            } else {
                this.code = proto_util.readUShort(msdata);
            }
        }
    }
    /// <summary>
    /// Decodes a ushort code followed by a byte pos.
    /// </summary>
    public class SmeltStrenUpgradeMsg_14_6 : BaseProto {
        public ushort code;

        public byte pos;
        static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_getCode;
        private static DelegateBridge __Hotfix0_read;

        public SmeltStrenUpgradeMsg_14_6() {
            DelegateBridge c_ctor_Hotfix = SmeltStrenUpgradeMsg_14_6._c__Hotfix0_ctor;
            if (c_ctor_Hotfix != null) {
                c_ctor_Hotfix.__Gen_Delegate_Imp13(this);
            }
        }

        public static int getCode() {
            DelegateBridge getCode_Hotfix = SmeltStrenUpgradeMsg_14_6.__Hotfix0_getCode;
            int result;
            if (getCode_Hotfix != null) {
                result = getCode_Hotfix.__Gen_Delegate_Imp22();
            } else {
                // 3590 = 3584 + 6.
                result = 3590;
            }
            return result;
        }

        public void read(MemoryStream msdata) {
            DelegateBridge read_Hotfix = SmeltStrenUpgradeMsg_14_6.__Hotfix0_read;
            if (read_Hotfix != null) {
                read_Hotfix.__Gen_Delegate_Imp21(this, msdata);
            } else {
                this.code = proto_util.readUShort(msdata);
                this.pos = proto_util.readUByte(msdata);
            }
        }
    }
    /// <summary>
    /// Decodes code, a byte repos, a uint id, a bool autoBuy and a nested PTemper record.
    /// </summary>
    public class SmeltTemperMsg_14_50 : BaseProto {
        public ushort code;

        public uint id;

        public byte repos;

        public bool autoBuy;

        public PCustomDataType.PTemper slotInfo;
        static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_getCode;
        private static DelegateBridge __Hotfix0_read;

        public SmeltTemperMsg_14_50() {
            // read calls slotInfo.read on this instance, so the field is created here, before the
            // ctor bridge, and must stay non-null.
            slotInfo = new PCustomDataType.PTemper();
            DelegateBridge c_ctor_Hotfix = SmeltTemperMsg_14_50._c__Hotfix0_ctor;
            if (c_ctor_Hotfix != null) {
                c_ctor_Hotfix.__Gen_Delegate_Imp13(this);
            }
        }

        public static int getCode() {
            DelegateBridge getCode_Hotfix = SmeltTemperMsg_14_50.__Hotfix0_getCode;
            int result;
            if (getCode_Hotfix != null) {
                result = getCode_Hotfix.__Gen_Delegate_Imp22();
            } else {
                // 3634 = 3584 + 50, the highest default in this file.
                result = 3634;
            }
            return result;
        }

        public void read(MemoryStream msdata) {
            DelegateBridge read_Hotfix = SmeltTemperMsg_14_50.__Hotfix0_read;
            if (read_Hotfix != null) {
                read_Hotfix.__Gen_Delegate_Imp21(this, msdata);
            } else {
                this.code = proto_util.readUShort(msdata);
                // repos is read before id even though id is declared first. The stream layout
                // follows these calls, not the declarations.
                this.repos = proto_util.readUByte(msdata);
                this.id = proto_util.readUInt(msdata);
                this.autoBuy = proto_util.readBool(msdata);
                // The nested record comes last and decodes from wherever the previous reads left
                // msdata.
                this.slotInfo.read(msdata);
            }
        }
    }
    /// <summary>
    /// Decodes code, equipId, transLvl and transExp.
    /// </summary>
    public class SmeltTransMsg_14_19 : BaseProto {
        public ushort code;

        public uint equipId;

        public uint transExp;

        public byte transLvl;
        static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_getCode;
        private static DelegateBridge __Hotfix0_read;

        public SmeltTransMsg_14_19() {
            DelegateBridge c_ctor_Hotfix = SmeltTransMsg_14_19._c__Hotfix0_ctor;
            if (c_ctor_Hotfix != null) {
                c_ctor_Hotfix.__Gen_Delegate_Imp13(this);
            }
        }

        public static int getCode() {
            DelegateBridge getCode_Hotfix = SmeltTransMsg_14_19.__Hotfix0_getCode;
            int result;
            if (getCode_Hotfix != null) {
                result = getCode_Hotfix.__Gen_Delegate_Imp22();
            } else {
                // 3603 = 3584 + 19.
                result = 3603;
            }
            return result;
        }

        public void read(MemoryStream msdata) {
            DelegateBridge read_Hotfix = SmeltTransMsg_14_19.__Hotfix0_read;
            if (read_Hotfix != null) {
                read_Hotfix.__Gen_Delegate_Imp21(this, msdata);
            } else {
                this.code = proto_util.readUShort(msdata);
                this.equipId = proto_util.readUInt(msdata);
                // transLvl (a byte) is read before transExp (a uint), the reverse of their
                // declaration order. Swapping these two lines would misplace both values.
                this.transLvl = proto_util.readUByte(msdata);
                this.transExp = proto_util.readUInt(msdata);
            }
        }
    }
    /// <summary>
    /// Decodes code, autoBuy, result and newLuck, in the order of the read calls.
    /// </summary>
    public class SmeltUpLuckMsg_14_49 : BaseProto {
        public ushort code;

        public byte result;

        public ushort newLuck;

        public bool autoBuy;
        static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_getCode;
        private static DelegateBridge __Hotfix0_read;

        public SmeltUpLuckMsg_14_49() {
            DelegateBridge c_ctor_Hotfix = SmeltUpLuckMsg_14_49._c__Hotfix0_ctor;
            if (c_ctor_Hotfix != null) {
                c_ctor_Hotfix.__Gen_Delegate_Imp13(this);
            }
        }

        public static int getCode() {
            DelegateBridge getCode_Hotfix = SmeltUpLuckMsg_14_49.__Hotfix0_getCode;
            int result;
            if (getCode_Hotfix != null) {
                result = getCode_Hotfix.__Gen_Delegate_Imp22();
            } else {
                // 3633 = 3584 + 49.
                result = 3633;
            }
            return result;
        }

        public void read(MemoryStream msdata) {
            DelegateBridge read_Hotfix = SmeltUpLuckMsg_14_49.__Hotfix0_read;
            if (read_Hotfix != null) {
                read_Hotfix.__Gen_Delegate_Imp21(this, msdata);
            } else {
                this.code = proto_util.readUShort(msdata);
                // autoBuy comes right after code in the stream, ahead of result and newLuck,
                // although it is declared last.
                this.autoBuy = proto_util.readBool(msdata);
                this.result = proto_util.readUByte(msdata);
                this.newLuck = proto_util.readUShort(msdata);
            }
        }
    }
    /// <summary>
    /// Decodes only a ushort code.
    /// </summary>
    public class SmeltUpgradeMarkMsg_14_17 : BaseProto {
        public ushort code;
        static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_getCode;
        private static DelegateBridge __Hotfix0_read;

        public SmeltUpgradeMarkMsg_14_17() {
            DelegateBridge c_ctor_Hotfix = SmeltUpgradeMarkMsg_14_17._c__Hotfix0_ctor;
            if (c_ctor_Hotfix != null) {
                c_ctor_Hotfix.__Gen_Delegate_Imp13(this);
            }
        }

        public static int getCode() {
            DelegateBridge getCode_Hotfix = SmeltUpgradeMarkMsg_14_17.__Hotfix0_getCode;
            int result;
            if (getCode_Hotfix != null) {
                result = getCode_Hotfix.__Gen_Delegate_Imp22();
            } else {
                // 3601 = 3584 + 17.
                result = 3601;
            }
            return result;
        }

        public void read(MemoryStream msdata) {
            DelegateBridge read_Hotfix = SmeltUpgradeMarkMsg_14_17.__Hotfix0_read;
            if (read_Hotfix != null) {
                read_Hotfix.__Gen_Delegate_Imp21(this, msdata);
            } else {
                this.code = proto_util.readUShort(msdata);
            }
        }
    }
    /// <summary>
    /// Decodes code, pos, isAutoBuy and refineGrade.
    /// </summary>
    public class SmeltUpgradeRefineMsg_14_46 : BaseProto {
        public ushort code;

        /// <summary>
        /// pos is a uint here, as in SmeltRefineMsg_14_3. SmeltStrenMsg_14_1 and
        /// SmeltStrenUpgradeMsg_14_6 read pos as a byte.
        /// </summary>
        public uint pos;

        public byte refineGrade;

        public bool isAutoBuy;
        static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_getCode;
        private static DelegateBridge __Hotfix0_read;

        public SmeltUpgradeRefineMsg_14_46() {
            DelegateBridge c_ctor_Hotfix = SmeltUpgradeRefineMsg_14_46._c__Hotfix0_ctor;
            if (c_ctor_Hotfix != null) {
                c_ctor_Hotfix.__Gen_Delegate_Imp13(this);
            }
        }

        public static int getCode() {
            DelegateBridge getCode_Hotfix = SmeltUpgradeRefineMsg_14_46.__Hotfix0_getCode;
            int result;
            if (getCode_Hotfix != null) {
                result = getCode_Hotfix.__Gen_Delegate_Imp22();
            } else {
                // 3630 = 3584 + 46.
                result = 3630;
            }
            return result;
        }

        public void read(MemoryStream msdata) {
            DelegateBridge read_Hotfix = SmeltUpgradeRefineMsg_14_46.__Hotfix0_read;
            if (read_Hotfix != null) {
                read_Hotfix.__Gen_Delegate_Imp21(this, msdata);
            } else {
                this.code = proto_util.readUShort(msdata);
                this.pos = proto_util.readUInt(msdata);
                // isAutoBuy is read before refineGrade, the reverse of their declaration order.
                this.isAutoBuy = proto_util.readBool(msdata);
                this.refineGrade = proto_util.readUByte(msdata);
            }
        }
    }
    /// <summary>
    /// Decodes a ushort code followed by a uint id.
    /// </summary>
    public class SmeltUpgradeStarMsg_14_8 : BaseProto {
        public ushort code;

        public uint id;
        static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_getCode;
        private static DelegateBridge __Hotfix0_read;

        public SmeltUpgradeStarMsg_14_8() {
            DelegateBridge c_ctor_Hotfix = SmeltUpgradeStarMsg_14_8._c__Hotfix0_ctor;
            if (c_ctor_Hotfix != null) {
                c_ctor_Hotfix.__Gen_Delegate_Imp13(this);
            }
        }

        public static int getCode() {
            DelegateBridge getCode_Hotfix = SmeltUpgradeStarMsg_14_8.__Hotfix0_getCode;
            int result;
            if (getCode_Hotfix != null) {
                result = getCode_Hotfix.__Gen_Delegate_Imp22();
            } else {
                // 3592 = 3584 + 8.
                result = 3592;
            }
            return result;
        }

        public void read(MemoryStream msdata) {
            DelegateBridge read_Hotfix = SmeltUpgradeStarMsg_14_8.__Hotfix0_read;
            if (read_Hotfix != null) {
                read_Hotfix.__Gen_Delegate_Imp21(this, msdata);
            } else {
                this.code = proto_util.readUShort(msdata);
                this.id = proto_util.readUInt(msdata);
            }
        }
    }
}
