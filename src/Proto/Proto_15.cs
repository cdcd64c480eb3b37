/*
 * Decodes the Mall messages from a MemoryStream into public fields: a static getCode returns a
 * default code, and an instance read calls proto_util readers, or PCustomDataType readLoop for
 * lists, in a fixed order. Each constructor, getCode and read defers to its class's static XLua
 * DelegateBridge when one is set and then skips its own body. Each default code here equals 3840
 * (15 × 256) plus the second number of the class name suffix; MallBuyLivenessInfoMsg_15_7 and
 * MallGetBuyRewardMsg_15_7 both return 3847 although their read layouts differ. List fields and
 * the one string field get non-null values before the ctor bridge runs.
 */
using System.Collections.Generic;
using System.IO;
using XLua;

namespace Proto {
    /// <summary>
    /// Decodes code, a byte page, a uint id, a uint num and a bool mailGive, in that order.
    /// </summary>
    public class MallBuyGoodsMsg_15_1 : BaseProto {
        public static int getCode() {
            DelegateBridge getCode_Hotfix = MallBuyGoodsMsg_15_1.__Hotfix0_getCode;
            int result;
            if (getCode_Hotfix != null) {
                result = getCode_Hotfix.__Gen_Delegate_Imp22();
            } else {
                // 3841 = 3840 + 1. This value is used only when no getCode bridge is set.
                result = 3841;
            }
            return result;
        }

        public void read(MemoryStream msdata) {
            DelegateBridge read_Hotfix = MallBuyGoodsMsg_15_1.__Hotfix0_read;
            if (read_Hotfix != null) {
                read_Hotfix.__Gen_Delegate_Imp21(this, msdata);
            } else {
                // The fields are declared after the methods and in a different order. Only the
                // order of these calls fixes the stream layout.
                this.code = proto_util.readUShort(msdata);
                this.page = proto_util.readUByte(msdata);
                this.id = proto_util.readUInt(msdata);
                this.num = proto_util.readUInt(msdata);
                this.mailGive = proto_util.readBool(msdata);
            }
        }

        /// <summary>
        /// There is nothing to allocate, so without a ctor bridge every field keeps its default
        /// until read runs.
        /// </summary>
        public MallBuyGoodsMsg_15_1() {
            DelegateBridge c_ctor_Hotfix = MallBuyGoodsMsg_15_1._c__Hotfix0_ctor;
            if (c_ctor_Hotfix != null) {
                c_ctor_Hotfix.__Gen_Delegate_Imp13(this);
            }
        }

        public ushort code;

        public uint id;

        public bool mailGive;

        public uint num;

        public byte page;

        /// <summary>
        /// Static and per class: a bridge set here affects every instance of this class and no
        /// other class.
        /// </summary>
        static DelegateBridge _c__Hotfix0_ctor;

        private static DelegateBridge __Hotfix0_getCode;

        private static DelegateBridge __Hotfix0_read;
    }

    /// <summary>
    /// Decodes a uint buyTimes followed by a list of PBuyTarget records. There is no code field.
    /// </summary>
    public class MallBuyLivenessInfoMsg_15_7 : BaseProto {
        public MallBuyLivenessInfoMsg_15_7() {
            // targets is created before the ctor bridge so that read can hand it straight to
            // readLoop.
            targets = new List<PCustomDataType.PBuyTarget>();
            MallBuyLivenessInfoMsg_15_7._c__Hotfix0_ctor?.__Gen_Delegate_Imp13(this);
        }

        public static int getCode() {
            DelegateBridge getCode_Hotfix = MallBuyLivenessInfoMsg_15_7.__Hotfix0_getCode;
            int result;
            if (getCode_Hotfix != null) {
                result = getCode_Hotfix.__Gen_Delegate_Imp22();
            } else {
                // 3847 = 3840 + 7, the same default as MallGetBuyRewardMsg_15_7.
                result = 3847;
            }
            return result;
        }

        public void read(MemoryStream msdata) {
            DelegateBridge read_Hotfix = MallBuyLivenessInfoMsg_15_7.__Hotfix0_read;
            if (read_Hotfix != null) {
                read_Hotfix.__Gen_Delegate_Imp21(this, msdata);
            } else {
                this.buyTimes = proto_util.readUInt(msdata);
                // readLoop receives the list reference by value, so it can add to targets but
                // cannot replace the field with another list.
                PCustomDataType.PBuyTarget.readLoop(msdata, this.targets);
            }
        }

        public uint buyTimes;

        public List<PCustomDataType.PBuyTarget> targets;

        static DelegateBridge _c__Hotfix0_ctor;

        private static DelegateBridge __Hotfix0_getCode;

        private static DelegateBridge __Hotfix0_read;
    }

    /// <summary>
    /// Same fields and read order as MallGetBuyRewardMsg_15_8, a ushort code then a byte id; only
    /// the default code differs.
    /// </summary>
    public class MallGetBuyRewardMsg_15_7 : BaseProto {
        public static int getCode() {
            DelegateBridge getCode_Hotfix = MallGetBuyRewardMsg_15_7.__Hotfix0_getCode;
            int result;
            if (getCode_Hotfix != null) {
                result = getCode_Hotfix.__Gen_Delegate_Imp22();
            } else {
                // 3847 = 3840 + 7. MallBuyLivenessInfoMsg_15_7 returns the same default, but its
                // payload starts with a uint buyTimes instead of a code.
                result = 3847;
            }
            return result;
        }

        public void read(MemoryStream msdata) {
            DelegateBridge read_Hotfix = MallGetBuyRewardMsg_15_7.__Hotfix0_read;
            if (read_Hotfix != null) {
                read_Hotfix.__Gen_Delegate_Imp21(this, msdata);
            } else {
                this.code = proto_util.readUShort(msdata);
                this.id = proto_util.readUByte(msdata);
            }
        }

        public MallGetBuyRewardMsg_15_7() {
            DelegateBridge c_ctor_Hotfix = MallGetBuyRewardMsg_15_7._c__Hotfix0_ctor;
            if (c_ctor_Hotfix != null) {
                c_ctor_Hotfix.__Gen_Delegate_Imp13(this);
            }
        }

        public ushort code;

        public byte id;
        static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_getCode;
        private static DelegateBridge __Hotfix0_read;
    }
    /// <summary>
    /// Decodes a ushort code followed by a byte id.
    /// </summary>
    public class MallGetBuyRewardMsg_15_8 : BaseProto {
        public MallGetBuyRewardMsg_15_8() {
            DelegateBridge c_ctor_Hotfix = MallGetBuyRewardMsg_15_8._c__Hotfix0_ctor;
            if (c_ctor_Hotfix != null) {
                c_ctor_Hotfix.__Gen_Delegate_Imp13(this);
            }
        }

        public static int getCode() {
            DelegateBridge getCode_Hotfix = MallGetBuyRewardMsg_15_8.__Hotfix0_getCode;
            int result;
            if (getCode_Hotfix != null) {
                result = getCode_Hotfix.__Gen_Delegate_Imp22();
            } else {
                // 3848 = 3840 + 8, one above MallGetBuyRewardMsg_15_7.
                result = 3848;
            }
            return result;
        }

        public void read(MemoryStream msdata) {
            DelegateBridge read_Hotfix = MallGetBuyRewardMsg_15_8.__Hotfix0_read;
            if (read_Hotfix != null) {
                read_Hotfix.__Gen_Delegate_Imp21(this, msdata);
            } else {
                this.code = proto_util.readUShort(msdata);
                this.id = proto_util.readUByte(msdata);
            }
        }

        public ushort code;

        public byte id;

        static DelegateBridge _c__Hotfix0_ctor;

        private static DelegateBridge __Hotfix0_getCode;

        private static DelegateBridge __Hotfix0_read;
    }
    /// <summary>
    /// Decodes seven values. roleId, the only ulong among them, is read second, right after code.
    /// </summary>
    public class MallGiveGoodsMsg_15_3 : BaseProto {
        public ushort code;

        public uint giveMax;

        public uint id;

        public byte page;

        public uint num;

        public ulong roleId;

        public uint restServerNum;

        static DelegateBridge _c__Hotfix0_ctor;

        private static DelegateBridge __Hotfix0_getCode;

        private static DelegateBridge __Hotfix0_read;

        public MallGiveGoodsMsg_15_3() {
            // There are no fields to allocate, so this only forwards the new instance to the ctor
            // bridge when one is set.
            MallGiveGoodsMsg_15_3._c__Hotfix0_ctor?.__Gen_Delegate_Imp13(this);
        }

        public static int getCode() {
            DelegateBridge getCode_Hotfix = MallGiveGoodsMsg_15_3.__Hotfix0_getCode;
            int result;
            if (getCode_Hotfix != null) {
                result = getCode_Hotfix.__Gen_Delegate_Imp22();
            } else {
                // 3843 = 3840 + 3.
                result = 3843;
            }
            return result;
        }

        public void read(MemoryStream msdata) {
            DelegateBridge read_Hotfix = MallGiveGoodsMsg_15_3.__Hotfix0_read;
            if (read_Hotfix != null) {
                read_Hotfix.__Gen_Delegate_Imp21(this, msdata);
            } else {
                // The read order is code, roleId, page, id, num, giveMax, restServerNum, which
                // differs from the declaration order above.
                this.code = proto_util.readUShort(msdata);
                this.roleId = proto_util.readULong(msdata);
                this.page = proto_util.readUByte(msdata);
                this.id = proto_util.readUInt(msdata);
                this.num = proto_util.readUInt(msdata);
                this.giveMax = proto_util.readUInt(msdata);
                this.restServerNum = proto_util.readUInt(msdata);
            }
        }
    }
    /// <summary>
    /// Decodes a byte page, then PSubTypeInfo records into list, then PLimitGoods records into
    /// limit.
    /// </summary>
    public class MallLimitInfoMsg_15_2 : BaseProto {
        public MallLimitInfoMsg_15_2() {
            // Both lists are created before the ctor bridge. read fills list before limit, so
            // swapping the two readLoop calls would read each record type from the other's place
            // in the stream.
            list = new List<PCustomDataType.PSubTypeInfo>();
            limit = new List<PCustomDataType.PLimitGoods>();
            MallLimitInfoMsg_15_2._c__Hotfix0_ctor?.__Gen_Delegate_Imp13(this);
        }

        public static int getCode() {
            DelegateBridge getCode_Hotfix = MallLimitInfoMsg_15_2.__Hotfix0_getCode;
            int result;
            if (getCode_Hotfix != null) {
                result = getCode_Hotfix.__Gen_Delegate_Imp22();
            } else {
                // 3842 = 3840 + 2.
                result = 3842;
            }
            return result;
        }

        public void read(MemoryStream msdata) {
            DelegateBridge read_Hotfix = MallLimitInfoMsg_15_2.__Hotfix0_read;
            if (read_Hotfix != null) {
                read_Hotfix.__Gen_Delegate_Imp21(this, msdata);
            } else {
                this.page = proto_util.readUByte(msdata);
                PCustomDataType.PSubTypeInfo.readLoop(msdata, this.list);
                PCustomDataType.PLimitGoods.readLoop(msdata, this.limit);
            }
        }

        public List<PCustomDataType.PLimitGoods> limit;

        public byte page;

        public List<PCustomDataType.PSubTypeInfo> list;
        static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_getCode;
        private static DelegateBridge __Hotfix0_read;
    }
    /// <summary>
    /// Decodes a ulong friendId and then a string friendName. There is no code field.
    /// </summary>
    public class MallNoticeGiveMsg_15_4 : BaseProto {
        public static int getCode() {
            DelegateBridge getCode_Hotfix = MallNoticeGiveMsg_15_4.__Hotfix0_getCode;
            int result;
            if (getCode_Hotfix != null) {
                result = getCode_Hotfix.__Gen_Delegate_Imp22();
            } else {
                // 3844 = 3840 + 4.
                result = 3844;
            }
            return result;
        }

        public void read(MemoryStream msdata) {
            DelegateBridge read_Hotfix = MallNoticeGiveMsg_15_4.__Hotfix0_read;
            if (read_Hotfix != null) {
                read_Hotfix.__Gen_Delegate_Imp21(this, msdata);
            } else {
                this.friendId = proto_util.readULong(msdata);
                // The string is read after the id; its length handling is inside
                // proto_util.readString.
                this.friendName = proto_util.readString(msdata);
            }
        }

        public MallNoticeGiveMsg_15_4() {
            // Starts as an empty string, not null, so the field is non-null before read runs.
            this.friendName = string.Empty;
            DelegateBridge c_ctor_Hotfix = MallNoticeGiveMsg_15_4._c__Hotfix0_ctor;
            if (c_ctor_Hotfix != null) {
                c_ctor_Hotfix.__Gen_Delegate_Imp13(this);
            }
        }

        public ulong friendId;

        public string friendName;
        static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_getCode;
        private static DelegateBridge __Hotfix0_read;
    }
    /// <summary>
    /// Decodes id, page and countdown. id is read first even though countdown is declared first.
    /// </summary>
    public class MallPushGoodsMsg_15_5 : BaseProto {
        public uint countdown;

        public uint id;

        public byte page;
        static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_getCode;
        private static DelegateBridge __Hotfix0_read;

        public MallPushGoodsMsg_15_5() {
            DelegateBridge c_ctor_Hotfix = MallPushGoodsMsg_15_5._c__Hotfix0_ctor;
            if (c_ctor_Hotfix != null) {
                c_ctor_Hotfix.__Gen_Delegate_Imp13(this);
            }
        }

        public static int getCode() {
            DelegateBridge getCode_Hotfix = MallPushGoodsMsg_15_5.__Hotfix0_getCode;
            int result;
            if (getCode_Hotfix != null) {
                result = getCode_Hotfix.__Gen_Delegate_Imp22();
            } else {
                // 3845 = 3840 + 5.
                result = 3845;
            }
            return result;
        }

        public void read(MemoryStream msdata) {
            DelegateBridge read_Hotfix = MallPushGoodsMsg_15_5.__Hotfix0_read;
            if (read_Hotfix != null) {
                read_Hotfix.__Gen_Delegate_Imp21(this, msdata);
            } else {
                this.id = proto_util.readUInt(msdata);
                this.page = proto_util.readUByte(msdata);
                this.countdown = proto_util.readUInt(msdata);
            }
        }
    }
    /// <summary>
    /// Holds only a list of PBuyLog entries, which readLoop fills.
    /// </summary>
    public class MallServLimitBuyLogMsg_15_6 : BaseProto {
        public MallServLimitBuyLogMsg_15_6() {
            // Created before the ctor bridge because read passes log straight to readLoop.
            log = new List<PCustomDataType.PBuyLog>();
            MallServLimitBuyLogMsg_15_6._c__Hotfix0_ctor?.__Gen_Delegate_Imp13(this);
        }

        public static int getCode() {
            DelegateBridge getCode_Hotfix = MallServLimitBuyLogMsg_15_6.__Hotfix0_getCode;
            int result;
            if (getCode_Hotfix != null) {
                result = getCode_Hotfix.__Gen_Delegate_Imp22();
            } else {
                // 3846 = 3840 + 6.
                result = 3846;
            }
            return result;
        }

        public void read(MemoryStream msdata) {
            DelegateBridge read_Hotfix = MallServLimitBuyLogMsg_15_6.__Hotfix0_read;
            if (read_Hotfix != null) {
                read_Hotfix.__Gen_Delegate_Imp21(this, msdata);
            } else {
                PCustomDataType.PBuyLog.readLoop(msdata, this.log);
            }
        }

        public List<PCustomDataType.PBuyLog> log;
        static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_getCode;
        private static DelegateBridge __Hotfix0_read;
    }
    /// <summary>
    /// Decodes two uints, mallId then canBuyNum, in declaration order.
    /// </summary>
    public class MallUpdatDiamBindGoodsMsg_15_9 : BaseProto {
        public uint mallId;

        public uint canBuyNum;
        static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_getCode;
        private static DelegateBridge __Hotfix0_read;

        public MallUpdatDiamBindGoodsMsg_15_9() {
            DelegateBridge c_ctor_Hotfix = MallUpdatDiamBindGoodsMsg_15_9._c__Hotfix0_ctor;
            if (c_ctor_Hotfix != null) {
                c_ctor_Hotfix.__Gen_Delegate_Imp13(this);
            }
        }

        public static int getCode() {
            DelegateBridge getCode_Hotfix = MallUpdatDiamBindGoodsMsg_15_9.__Hotfix0_getCode;
            int result;
            if (getCode_Hotfix != null) {
                result = getCode_Hotfix.__Gen_Delegate_Imp22();
            } else {
                // 3849 = 3840 + 9, the highest default in this file.
                result = 3849;
            }
            return result;
        }

        public void read(MemoryStream msdata) {
            DelegateBridge read_Hotfix = MallUpdatDiamBindGoodsMsg_15_9.__Hotfix0_read;
            if (read_Hotfix != null) {
                read_Hotfix.__Gen_Delegate_Imp21(this, msdata);
            } else {
                this.mallId = proto_util.readUInt(msdata);
                this.canBuyNum = proto_util.readUInt(msdata);
            }
        }
    }
}
