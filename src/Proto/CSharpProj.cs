/*
 * Decodes binary messages from a MemoryStream into public fields, with one class per message and
 * no shared state between instances. Each class pairs a static getCode, which returns a fixed
 * integer for that message type, with an instance read that pulls fields in a fixed order through
 * proto_util and the nested types' readLoop helpers, starting at the stream's current position.
 * The constructors create every list field before anything else, and read depends on that: it
 * hands those same list instances to the loop readers instead of assigning new ones. Every
 * constructor, getCode and read first checks its own static XLua DelegateBridge. When that bridge
 * is set, the hotfix handles the call and the built-in body is skipped.
 */
namespace Proto {
    using System.IO;
    using System.Collections.Generic;
    /// <summary>
    /// Single-field message: read takes one unsigned byte into state, so state can only hold 0 to
    /// 255. With no list fields, the constructor has nothing to allocate and only consults its
    /// hotfix bridge.
    /// </summary>
    public class SlayGuideStateMsg_121_7 : BaseProto {
        public byte state;

        /// <summary>
        /// XLua hotfix bridge for the constructor. While it is null, construction keeps its
        /// built-in behaviour. The getCode and read bridges below work the same way, each for its
        /// own method.
        /// </summary>
        private static XLua.DelegateBridge _c__Hotfix0_ctor;

        private static XLua.DelegateBridge __Hotfix0_getCode;

        private static XLua.DelegateBridge __Hotfix0_read;

        public SlayGuideStateMsg_121_7() {
            // The static field is copied into a local once, so the null test and the call use the
            // same reference even if the static field is reassigned in between.
            XLua.DelegateBridge _c__Hotfix0_ctor = Proto.SlayGuideStateMsg_121_7._c__Hotfix0_ctor;
            if (_c__Hotfix0_ctor != null) {
                // The hotfix receives this, so it can set any field of the new instance; here the
                // built-in constructor has no other work.
                _c__Hotfix0_ctor.__Gen_Delegate_Imp13(this);
            }
        }

        /// <summary>
        /// Static, so the identifier is available without creating an instance of the message.
        /// </summary>
        public static int getCode() {
            XLua.DelegateBridge _c__Hotfix0_getCode = Proto.SlayGuideStateMsg_121_7.__Hotfix0_getCode;
            if (_c__Hotfix0_getCode != null) {
                // When a hotfix is present, its return value fully replaces the built-in
                // identifier and the literal below is never reached.
                return _c__Hotfix0_getCode.__Gen_Delegate_Imp22();
            }
            return 30983;
        }
        
        public void read(MemoryStream msdata) {
            XLua.DelegateBridge _c__Hotfix0_read = Proto.SlayGuideStateMsg_121_7.__Hotfix0_read;
            if (_c__Hotfix0_read != null) {
                // The hotfix replaces the whole decode. Returning here keeps the built-in reads
                // from consuming the stream a second time, which would move the position past
                // other data and overwrite whatever the hotfix stored.
                _c__Hotfix0_read.__Gen_Delegate_Imp21(this, msdata);
                return;
            }
            // Built-in decode: one unsigned byte read from wherever msdata is currently
            // positioned, with nothing after it.
            this.state = proto_util.readUByte(msdata);
        }
    }
}
namespace Proto {
    using System.IO;
    using System.Collections.Generic;
    /// <summary>
    /// Carries five uints, then two bytes around a bool, then two variable-length collections. The
    /// collections come last, so every scalar is already fixed before any element is consumed. The
    /// order in read is the only description of the layout, so both must change together.
    /// </summary>
    public class SlayInfoMsg_121_1 : BaseProto {
        public uint hp;

        public uint hpFull;

        public uint remainAttackTimes;

        public uint buyAttackTimes;

        public uint damage;

        public byte strenTimes;

        public bool isStren;

        public byte reviveTimes;

        public List<uint> getIds;

        public List<PCustomDataType.PGuildSlayElem> map;

        private static XLua.DelegateBridge _c__Hotfix0_ctor;

        private static XLua.DelegateBridge __Hotfix0_getCode;

        private static XLua.DelegateBridge __Hotfix0_read;

        public SlayInfoMsg_121_1() {
            // Lists are created before the hotfix bridge runs. A constructor hotfix therefore
            // receives an object whose collections already exist, and read can pass them to the
            // loop readers without allocating.
            this.getIds = new List<uint>();
            this.map = new List<PCustomDataType.PGuildSlayElem>();
            XLua.DelegateBridge _c__Hotfix0_ctor = Proto.SlayInfoMsg_121_1._c__Hotfix0_ctor;
            if (_c__Hotfix0_ctor != null) {
                _c__Hotfix0_ctor.__Gen_Delegate_Imp13(this);
            }
        }

        public static int getCode() {
            XLua.DelegateBridge _c__Hotfix0_getCode = Proto.SlayInfoMsg_121_1.__Hotfix0_getCode;
            if (_c__Hotfix0_getCode != null) {
                return _c__Hotfix0_getCode.__Gen_Delegate_Imp22();
            }
            return 30977;
        }
        
        public void read(MemoryStream msdata) {
            XLua.DelegateBridge _c__Hotfix0_read = Proto.SlayInfoMsg_121_1.__Hotfix0_read;
            if (_c__Hotfix0_read != null) {
                _c__Hotfix0_read.__Gen_Delegate_Imp21(this, msdata);
                return;
            }
            // Fields are read strictly in sequence, and each call advances the stream. Swapping
            // any two of these lines shifts every value between them. For example, reading hpFull
            // before hp would silently put each number in the other's field, because both are
            // uints and no error would occur.
            this.hp = proto_util.readUInt(msdata);
            this.hpFull = proto_util.readUInt(msdata);
            this.remainAttackTimes = proto_util.readUInt(msdata);
            this.buyAttackTimes = proto_util.readUInt(msdata);
            this.damage = proto_util.readUInt(msdata);
            // strenTimes and reviveTimes are bytes (0 to 255), while isStren sits between them.
            // Moving the bool read would make reviveTimes take whatever the bool occupied.
            this.strenTimes = proto_util.readUByte(msdata);
            this.isStren = proto_util.readBool(msdata);
            this.reviveTimes = proto_util.readUByte(msdata);
            // getIds is passed rather than assigned, so the field keeps the instance created in
            // the constructor. The number of ids taken is decided inside readLoopUInt.
            proto_util.readLoopUInt(msdata, this.getIds);
            // The nested element type supplies its own readLoop for map, so the per-element layout
            // of PGuildSlayElem is decided there and not in this method. This call must stay last
            // because it follows getIds on the stream.
            PCustomDataType.PGuildSlayElem.readLoop(msdata, this.map);
        }
    }
}
namespace Proto {
    using System.IO;
    using System.Collections.Generic;
    /// <summary>
    /// Revive reply carrying a ushort code followed by a bool, in that order.
    /// </summary>
    public class SlayReviveMsg_121_5 : BaseProto {
        public ushort code;

        public bool isPickReward;

        private static XLua.DelegateBridge _c__Hotfix0_ctor;

        private static XLua.DelegateBridge __Hotfix0_getCode;

        private static XLua.DelegateBridge __Hotfix0_read;

        /// <summary>
        /// No list fields exist, so the constructor only consults the hotfix bridge. code stays 0
        /// and isPickReward stays false until read runs.
        /// </summary>
        public SlayReviveMsg_121_5() {
            XLua.DelegateBridge _c__Hotfix0_ctor = Proto.SlayReviveMsg_121_5._c__Hotfix0_ctor;
            if (_c__Hotfix0_ctor != null) {
                _c__Hotfix0_ctor.__Gen_Delegate_Imp13(this);
            }
        }

        public static int getCode() {
            XLua.DelegateBridge _c__Hotfix0_getCode = Proto.SlayReviveMsg_121_5.__Hotfix0_getCode;
            if (_c__Hotfix0_getCode != null) {
                return _c__Hotfix0_getCode.__Gen_Delegate_Imp22();
            }
            return 30981;
        }
        
        public void read(MemoryStream msdata) {
            XLua.DelegateBridge _c__Hotfix0_read = Proto.SlayReviveMsg_121_5.__Hotfix0_read;
            if (_c__Hotfix0_read != null) {
                _c__Hotfix0_read.__Gen_Delegate_Imp21(this, msdata);
                return;
            }
            // code is read first as an unsigned short (0 to 65535). The bool read that follows
            // depends on the stream having already moved past code.
            this.code = proto_util.readUShort(msdata);
            this.isPickReward = proto_util.readBool(msdata);
        }
    }
}
namespace Proto {
    using System.IO;
    using System.Collections.Generic;
    /// <summary>
    /// Strengthen reply whose whole payload is one ushort code.
    /// </summary>
    public class SlayStrenMsg_121_4 : BaseProto {
        public ushort code;

        private static XLua.DelegateBridge _c__Hotfix0_ctor;

        private static XLua.DelegateBridge __Hotfix0_getCode;

        private static XLua.DelegateBridge __Hotfix0_read;

        public SlayStrenMsg_121_4() {
            XLua.DelegateBridge _c__Hotfix0_ctor = Proto.SlayStrenMsg_121_4._c__Hotfix0_ctor;
            if (_c__Hotfix0_ctor != null) {
                _c__Hotfix0_ctor.__Gen_Delegate_Imp13(this);
            }
        }

        public static int getCode() {
            XLua.DelegateBridge _c__Hotfix0_getCode = Proto.SlayStrenMsg_121_4.__Hotfix0_getCode;
            if (_c__Hotfix0_getCode != null) {
                return _c__Hotfix0_getCode.__Gen_Delegate_Imp22();
            }
            return 30980;
        }
        
        /// <summary>
        /// Same hotfix-then-fallback pattern as the other read methods: a non-null bridge decodes
        /// instead of the line below, and the built-in read is skipped.
        /// </summary>
        public void read(MemoryStream msdata) {
            XLua.DelegateBridge _c__Hotfix0_read = Proto.SlayStrenMsg_121_4.__Hotfix0_read;
            if (_c__Hotfix0_read != null) {
                _c__Hotfix0_read.__Gen_Delegate_Imp21(this, msdata);
                return;
            }
            // Only code is consumed. Any bytes after it stay unread in msdata, and this method
            // does not check whether the stream had enough bytes.
            this.code = proto_util.readUShort(msdata);
        }
    }
}
namespace Proto {
    using System.IO;
    using System.Collections.Generic;
    /// <summary>
    /// Carries a 64-bit id followed by a ushort code.
    /// </summary>
    public class MarriageSeekingAttentionMsg_122_3 : BaseProto {
        public ulong id;

        public ushort code;

        private static XLua.DelegateBridge _c__Hotfix0_ctor;

        private static XLua.DelegateBridge __Hotfix0_getCode;

        private static XLua.DelegateBridge __Hotfix0_read;

        /// <summary>
        /// With no collections to create, the constructor body is only the hotfix check, so id and
        /// code start at 0.
        /// </summary>
        public MarriageSeekingAttentionMsg_122_3() {
            XLua.DelegateBridge _c__Hotfix0_ctor = Proto.MarriageSeekingAttentionMsg_122_3._c__Hotfix0_ctor;
            if (_c__Hotfix0_ctor != null) {
                _c__Hotfix0_ctor.__Gen_Delegate_Imp13(this);
            }
        }

        public static int getCode() {
            XLua.DelegateBridge _c__Hotfix0_getCode = Proto.MarriageSeekingAttentionMsg_122_3.__Hotfix0_getCode;
            if (_c__Hotfix0_getCode != null) {
                return _c__Hotfix0_getCode.__Gen_Delegate_Imp22();
            }
            return 31235;
        }
        
        public void read(MemoryStream msdata) {
            XLua.DelegateBridge _c__Hotfix0_read = Proto.MarriageSeekingAttentionMsg_122_3.__Hotfix0_read;
            if (_c__Hotfix0_read != null) {
                _c__Hotfix0_read.__Gen_Delegate_Imp21(this, msdata);
                return;
            }
            // id uses readULong, so values above uint.MaxValue arrive intact. It must be read
            // before code; reversing the two reads would take the leading bytes of the id as code.
            this.id = proto_util.readULong(msdata);
            this.code = proto_util.readUShort(msdata);
        }
    }
}
namespace Proto {
    using System.IO;
    using System.Collections.Generic;
    /// <summary>
    /// Same field layout as MarriageSeekingAttentionMsg_122_3 (ulong id, then ushort code), but a
    /// separate class with its own identifier literal and its own three hotfix bridges. A hotfix
    /// registered on one class does not affect the other.
    /// </summary>
    public class MarriageSeekingCancelAttentionMsg_122_4 : BaseProto {
        public ulong id;

        public ushort code;

        private static XLua.DelegateBridge _c__Hotfix0_ctor;

        private static XLua.DelegateBridge __Hotfix0_getCode;

        private static XLua.DelegateBridge __Hotfix0_read;

        public MarriageSeekingCancelAttentionMsg_122_4() {
            XLua.DelegateBridge _c__Hotfix0_ctor = Proto.MarriageSeekingCancelAttentionMsg_122_4._c__Hotfix0_ctor;
            if (_c__Hotfix0_ctor != null) {
                _c__Hotfix0_ctor.__Gen_Delegate_Imp13(this);
            }
        }

        /// <summary>
        /// Has its own static bridge, so overriding this identifier leaves every other message's
        /// getCode untouched.
        /// </summary>
        public static int getCode() {
            XLua.DelegateBridge _c__Hotfix0_getCode = Proto.MarriageSeekingCancelAttentionMsg_122_4.__Hotfix0_getCode;
            if (_c__Hotfix0_getCode != null) {
                return _c__Hotfix0_getCode.__Gen_Delegate_Imp22();
            }
            return 31236;
        }
        
        public void read(MemoryStream msdata) {
            XLua.DelegateBridge _c__Hotfix0_read = Proto.MarriageSeekingCancelAttentionMsg_122_4.__Hotfix0_read;
            if (_c__Hotfix0_read != null) {
                _c__Hotfix0_read.__Gen_Delegate_Imp21(this, msdata);
                return;
            }
            // The read order mirrors the attention message: the eight-byte-wide ulong id first,
            // then code. Any change here must keep id ahead of code.
            this.id = proto_util.readULong(msdata);
            this.code = proto_util.readUShort(msdata);
        }
    }
}
namespace Proto {
    using System.IO;
    using System.Collections.Generic;
    /// <summary>
    /// Code-only message: the decode is a single ushort.
    /// </summary>
    public class MarriageSeekingCancelIssueMsg_122_7 : BaseProto {
        public ushort code;

        private static XLua.DelegateBridge _c__Hotfix0_ctor;

        private static XLua.DelegateBridge __Hotfix0_getCode;

        private static XLua.DelegateBridge __Hotfix0_read;

        public MarriageSeekingCancelIssueMsg_122_7() {
            XLua.DelegateBridge _c__Hotfix0_ctor = Proto.MarriageSeekingCancelIssueMsg_122_7._c__Hotfix0_ctor;
            if (_c__Hotfix0_ctor != null) {
                _c__Hotfix0_ctor.__Gen_Delegate_Imp13(this);
            }
        }

        public static int getCode() {
            XLua.DelegateBridge _c__Hotfix0_getCode = Proto.MarriageSeekingCancelIssueMsg_122_7.__Hotfix0_getCode;
            if (_c__Hotfix0_getCode != null) {
                return _c__Hotfix0_getCode.__Gen_Delegate_Imp22();
            }
            return 31239;
        }
        
        /// <summary>
        /// When the read bridge is null, the method falls through to the single ushort read.
        /// </summary>
        public void read(MemoryStream msdata) {
            XLua.DelegateBridge _c__Hotfix0_read = Proto.MarriageSeekingCancelIssueMsg_122_7.__Hotfix0_read;
            if (_c__Hotfix0_read != null) {
                _c__Hotfix0_read.__Gen_Delegate_Imp21(this, msdata);
                return;
            }
            this.code = proto_util.readUShort(msdata);
        }
    }
}
namespace Proto {
    using System.IO;
    using System.Collections.Generic;
    /// <summary>
    /// Layout matches the attention and cancel-attention messages: ulong id, then ushort code,
    /// decoded through its own hotfix bridges.
    /// </summary>
    public class MarriageSeekingHeartbeatMsg_122_3 : BaseProto {
        public ulong id;

        public ushort code;

        private static XLua.DelegateBridge _c__Hotfix0_ctor;

        private static XLua.DelegateBridge __Hotfix0_getCode;

        private static XLua.DelegateBridge __Hotfix0_read;

        /// <summary>
        /// The bridge is read into a local before the null test, as in every constructor here, so
        /// the check and the call see the same delegate.
        /// </summary>
        public MarriageSeekingHeartbeatMsg_122_3() {
            XLua.DelegateBridge _c__Hotfix0_ctor = Proto.MarriageSeekingHeartbeatMsg_122_3._c__Hotfix0_ctor;
            if (_c__Hotfix0_ctor != null) {
                _c__Hotfix0_ctor.__Gen_Delegate_Imp13(this);
            }
        }

        public static int getCode() {
            XLua.DelegateBridge _c__Hotfix0_getCode = Proto.MarriageSeekingHeartbeatMsg_122_3.__Hotfix0_getCode;
            if (_c__Hotfix0_getCode != null) {
                return _c__Hotfix0_getCode.__Gen_Delegate_Imp22();
            }
            return 31235;
        }
        
        public void read(MemoryStream msdata) {
            XLua.DelegateBridge _c__Hotfix0_read = Proto.MarriageSeekingHeartbeatMsg_122_3.__Hotfix0_read;
            if (_c__Hotfix0_read != null) {
                _c__Hotfix0_read.__Gen_Delegate_Imp21(this, msdata);
                return;
            }
            // id precedes code on the stream. Both reads go through proto_util, so any byte-order
            // or width handling comes from there.
            this.id = proto_util.readULong(msdata);
            this.code = proto_util.readUShort(msdata);
        }
    }
}
namespace Proto {
    using System.IO;
    using System.Collections.Generic;
    /// <summary>
    /// Paged listing message: a header of fans, isIssue, type, page and maxPage is decoded before
    /// the list of PMarriageSeekingInfo entries.
    /// </summary>
    public class MarriageSeekingInfoMsg_122_1 : BaseProto {
        public uint fans;

        public bool isIssue;

        public byte type;

        public uint page;

        public uint maxPage;

        public List<PCustomDataType.PMarriageSeekingInfo> list;

        private static XLua.DelegateBridge _c__Hotfix0_ctor;

        private static XLua.DelegateBridge __Hotfix0_getCode;

        private static XLua.DelegateBridge __Hotfix0_read;

        public MarriageSeekingInfoMsg_122_1() {
            // The list exists before read is ever called, so read never has to allocate it and the
            // field is never null after construction.
            this.list = new List<PCustomDataType.PMarriageSeekingInfo>();
            XLua.DelegateBridge _c__Hotfix0_ctor = Proto.MarriageSeekingInfoMsg_122_1._c__Hotfix0_ctor;
            if (_c__Hotfix0_ctor != null) {
                _c__Hotfix0_ctor.__Gen_Delegate_Imp13(this);
            }
        }

        public static int getCode() {
            XLua.DelegateBridge _c__Hotfix0_getCode = Proto.MarriageSeekingInfoMsg_122_1.__Hotfix0_getCode;
            if (_c__Hotfix0_getCode != null) {
                return _c__Hotfix0_getCode.__Gen_Delegate_Imp22();
            }
            return 31233;
        }
        
        public void read(MemoryStream msdata) {
            XLua.DelegateBridge _c__Hotfix0_read = Proto.MarriageSeekingInfoMsg_122_1.__Hotfix0_read;
            if (_c__Hotfix0_read != null) {
                _c__Hotfix0_read.__Gen_Delegate_Imp21(this, msdata);
                return;
            }
            this.fans = proto_util.readUInt(msdata);
            // isIssue and type sit between the uints fans and page. Removing or reordering either
            // read would make page and maxPage take the wrong bytes.
            this.isIssue = proto_util.readBool(msdata);
            this.type = proto_util.readUByte(msdata);
            // page and maxPage are separate uints copied as sent; read does not compare them, so
            // page may exceed maxPage if the data says so.
            this.page = proto_util.readUInt(msdata);
            this.maxPage = proto_util.readUInt(msdata);
            // The entry list is last. Its count and element layout are handled inside
            // PMarriageSeekingInfo.readLoop, and the entries go into the list created by the
            // constructor.
            PCustomDataType.PMarriageSeekingInfo.readLoop(msdata, this.list);
        }
    }
}
namespace Proto {
    using System.IO;
    using System.Collections.Generic;
    /// <summary>
    /// Issue reply carrying only a ushort code.
    /// </summary>
    public class MarriageSeekingIssueMsg_122_2 : BaseProto {
        public ushort code;

        private static XLua.DelegateBridge _c__Hotfix0_ctor;

        private static XLua.DelegateBridge __Hotfix0_getCode;

        private static XLua.DelegateBridge __Hotfix0_read;

        /// <summary>
        /// No fields need allocation, so construction is just the hotfix check.
        /// </summary>
        public MarriageSeekingIssueMsg_122_2() {
            XLua.DelegateBridge _c__Hotfix0_ctor = Proto.MarriageSeekingIssueMsg_122_2._c__Hotfix0_ctor;
            if (_c__Hotfix0_ctor != null) {
                _c__Hotfix0_ctor.__Gen_Delegate_Imp13(this);
            }
        }

        public static int getCode() {
            XLua.DelegateBridge _c__Hotfix0_getCode = Proto.MarriageSeekingIssueMsg_122_2.__Hotfix0_getCode;
            if (_c__Hotfix0_getCode != null) {
                return _c__Hotfix0_getCode.__Gen_Delegate_Imp22();
            }
            return 31234;
        }
        
        public void read(MemoryStream msdata) {
            XLua.DelegateBridge _c__Hotfix0_read = Proto.MarriageSeekingIssueMsg_122_2.__Hotfix0_read;
            if (_c__Hotfix0_read != null) {
                _c__Hotfix0_read.__Gen_Delegate_Imp21(this, msdata);
                return;
            }
            // Whole built-in decode for this message: one unsigned short taken from the current
            // stream position.
            this.code = proto_util.readUShort(msdata);
        }
    }
}
namespace Proto {
    using System.IO;
    using System.Collections.Generic;
    /// <summary>
    /// Carries only a 64-bit id and, unlike the other id-bearing MarriageSeeking messages here, no
    /// code field.
    /// </summary>
    public class MarriageSeekingNotifyCancelIssueMsg_122_9 : BaseProto {
        public ulong id;

        private static XLua.DelegateBridge _c__Hotfix0_ctor;

        private static XLua.DelegateBridge __Hotfix0_getCode;

        private static XLua.DelegateBridge __Hotfix0_read;

        public MarriageSeekingNotifyCancelIssueMsg_122_9() {
            XLua.DelegateBridge _c__Hotfix0_ctor = Proto.MarriageSeekingNotifyCancelIssueMsg_122_9._c__Hotfix0_ctor;
            if (_c__Hotfix0_ctor != null) {
                _c__Hotfix0_ctor.__Gen_Delegate_Imp13(this);
            }
        }

        public static int getCode() {
            XLua.DelegateBridge _c__Hotfix0_getCode = Proto.MarriageSeekingNotifyCancelIssueMsg_122_9.__Hotfix0_getCode;
            if (_c__Hotfix0_getCode != null) {
                return _c__Hotfix0_getCode.__Gen_Delegate_Imp22();
            }
            return 31241;
        }
        
        public void read(MemoryStream msdata) {
            XLua.DelegateBridge _c__Hotfix0_read = Proto.MarriageSeekingNotifyCancelIssueMsg_122_9.__Hotfix0_read;
            if (_c__Hotfix0_read != null) {
                _c__Hotfix0_read.__Gen_Delegate_Imp21(this, msdata);
                return;
            }
            // A single readULong, so the stream advances by whatever proto_util uses for one ulong
            // and nothing else is consumed.
            this.id = proto_util.readULong(msdata);
        }
    }
}
namespace Proto {
    using System.IO;
    using System.Collections.Generic;
    /// <summary>
    /// Code-only reply decoded as one ushort, with its own identifier and hotfix bridges.
    /// </summary>
    public class MarriageSeekingRumorFlowerMsg_122_8 : BaseProto {
        public ushort code;

        private static XLua.DelegateBridge _c__Hotfix0_ctor;

        private static XLua.DelegateBridge __Hotfix0_getCode;

        private static XLua.DelegateBridge __Hotfix0_read;

        public MarriageSeekingRumorFlowerMsg_122_8() {
            XLua.DelegateBridge _c__Hotfix0_ctor = Proto.MarriageSeekingRumorFlowerMsg_122_8._c__Hotfix0_ctor;
            if (_c__Hotfix0_ctor != null) {
                _c__Hotfix0_ctor.__Gen_Delegate_Imp13(this);
            }
        }

        public static int getCode() {
            XLua.DelegateBridge _c__Hotfix0_getCode = Proto.MarriageSeekingRumorFlowerMsg_122_8.__Hotfix0_getCode;
            if (_c__Hotfix0_getCode != null) {
                return _c__Hotfix0_getCode.__Gen_Delegate_Imp22();
            }
            return 31240;
        }
        
        public void read(MemoryStream msdata) {
            XLua.DelegateBridge _c__Hotfix0_read = Proto.MarriageSeekingRumorFlowerMsg_122_8.__Hotfix0_read;
            if (_c__Hotfix0_read != null) {
                _c__Hotfix0_read.__Gen_Delegate_Imp21(this, msdata);
                return;
            }
            // Built-in decode when no read hotfix is registered.
            this.code = proto_util.readUShort(msdata);
        }
    }
}
namespace Proto {
    using System.IO;
    using System.Collections.Generic;
    /// <summary>
    /// Code-only reply, structurally identical to the flower and issue replies but kept as a
    /// distinct type with its own identifier.
    /// </summary>
    public class MarriageSeekingRumorMsg_122_5 : BaseProto {
        public ushort code;

        private static XLua.DelegateBridge _c__Hotfix0_ctor;

        private static XLua.DelegateBridge __Hotfix0_getCode;

        private static XLua.DelegateBridge __Hotfix0_read;

        public MarriageSeekingRumorMsg_122_5() {
            XLua.DelegateBridge _c__Hotfix0_ctor = Proto.MarriageSeekingRumorMsg_122_5._c__Hotfix0_ctor;
            if (_c__Hotfix0_ctor != null) {
                _c__Hotfix0_ctor.__Gen_Delegate_Imp13(this);
            }
        }

        public static int getCode() {
            XLua.DelegateBridge _c__Hotfix0_getCode = Proto.MarriageSeekingRumorMsg_122_5.__Hotfix0_getCode;
            if (_c__Hotfix0_getCode != null) {
                return _c__Hotfix0_getCode.__Gen_Delegate_Imp22();
            }
            return 31237;
        }
        
        public void read(MemoryStream msdata) {
            XLua.DelegateBridge _c__Hotfix0_read = Proto.MarriageSeekingRumorMsg_122_5.__Hotfix0_read;
            if (_c__Hotfix0_read != null) {
                _c__Hotfix0_read.__Gen_Delegate_Imp21(this, msdata);
                return;
            }
            // One unsigned short; later bytes in msdata are left for whoever reads the stream
            // next.
            this.code = proto_util.readUShort(msdata);
        }
    }
}
namespace Proto {
    using System.IO;
    using System.Collections.Generic;
    /// <summary>
    /// The whole payload is a list of ulong ids, with no scalar header.
    /// </summary>
    public class MarriageSeekingUpdateIdsMsg_122_6 : BaseProto {
        public List<ulong> list;

        private static XLua.DelegateBridge _c__Hotfix0_ctor;

        private static XLua.DelegateBridge __Hotfix0_getCode;

        private static XLua.DelegateBridge __Hotfix0_read;

        public MarriageSeekingUpdateIdsMsg_122_6() {
            // Allocated before the hotfix call so that both a constructor hotfix and read find a
            // non-null list.
            this.list = new List<ulong>();
            XLua.DelegateBridge _c__Hotfix0_ctor = Proto.MarriageSeekingUpdateIdsMsg_122_6._c__Hotfix0_ctor;
            if (_c__Hotfix0_ctor != null) {
                _c__Hotfix0_ctor.__Gen_Delegate_Imp13(this);
            }
        }

        public static int getCode() {
            XLua.DelegateBridge _c__Hotfix0_getCode = Proto.MarriageSeekingUpdateIdsMsg_122_6.__Hotfix0_getCode;
            if (_c__Hotfix0_getCode != null) {
                return _c__Hotfix0_getCode.__Gen_Delegate_Imp22();
            }
            return 31238;
        }
        
        public void read(MemoryStream msdata) {
            XLua.DelegateBridge _c__Hotfix0_read = Proto.MarriageSeekingUpdateIdsMsg_122_6.__Hotfix0_read;
            if (_c__Hotfix0_read != null) {
                _c__Hotfix0_read.__Gen_Delegate_Imp21(this, msdata);
                return;
            }
            // No count is passed from here; readLoopULong determines how many ids to take and
            // fills the constructor's list.
            proto_util.readLoopULong(msdata, this.list);
        }
    }
}
namespace Proto {
    using System.IO;
    using System.Collections.Generic;
    /// <summary>
    /// Carries two byte counters followed by a list of PZifuAttack entries.
    /// </summary>
    public class ZifuAttackListMsg_123_8 : BaseProto {
        public byte attackNum;

        public byte attackMax;

        public List<PCustomDataType.PZifuAttack> list;

        private static XLua.DelegateBridge _c__Hotfix0_ctor;

        private static XLua.DelegateBridge __Hotfix0_getCode;

        private static XLua.DelegateBridge __Hotfix0_read;

        public ZifuAttackListMsg_123_8() {
            // The list is created before the hotfix bridge runs, so the bridge and read see the
            // same instance.
            this.list = new List<PCustomDataType.PZifuAttack>();
            XLua.DelegateBridge _c__Hotfix0_ctor = Proto.ZifuAttackListMsg_123_8._c__Hotfix0_ctor;
            if (_c__Hotfix0_ctor != null) {
                _c__Hotfix0_ctor.__Gen_Delegate_Imp13(this);
            }
        }

        public static int getCode() {
            XLua.DelegateBridge _c__Hotfix0_getCode = Proto.ZifuAttackListMsg_123_8.__Hotfix0_getCode;
            if (_c__Hotfix0_getCode != null) {
                return _c__Hotfix0_getCode.__Gen_Delegate_Imp22();
            }
            return 31496;
        }
        
        public void read(MemoryStream msdata) {
            XLua.DelegateBridge _c__Hotfix0_read = Proto.ZifuAttackListMsg_123_8.__Hotfix0_read;
            if (_c__Hotfix0_read != null) {
                _c__Hotfix0_read.__Gen_Delegate_Imp21(this, msdata);
                return;
            }
            // attackNum and attackMax are separate bytes (0 to 255 each). read copies both as sent
            // without checking that attackNum stays at or below attackMax.
            this.attackNum = proto_util.readUByte(msdata);
            this.attackMax = proto_util.readUByte(msdata);
            // Entries are decoded by PZifuAttack.readLoop into the existing list after both
            // counters, so the counters' positions on the stream never depend on the list length.
            PCustomDataType.PZifuAttack.readLoop(msdata, this.list);
        }
    }
}
namespace Proto {
    using System.IO;
    using System.Collections.Generic;
    /// <summary>
    /// Carries a result code, the opponent's name, job, level and position, then two lists of
    /// PTrumpSetInfo, one for each side.
    /// </summary>
    public class ZifuAttackMsg_123_10 : BaseProto {
        public ushort code;

        public string name;

        public byte job;

        public ushort lvl;

        public ushort enemyX;

        public ushort enemyY;

        public List<PCustomDataType.PTrumpSetInfo> selfList;

        public List<PCustomDataType.PTrumpSetInfo> enemyList;

        private static XLua.DelegateBridge _c__Hotfix0_ctor;

        private static XLua.DelegateBridge __Hotfix0_getCode;

        private static XLua.DelegateBridge __Hotfix0_read;

        public ZifuAttackMsg_123_10() {
            // name starts as string.Empty rather than null, so code reading the field before read
            // runs gets an empty string.
            this.name = string.Empty;
            this.selfList = new List<PCustomDataType.PTrumpSetInfo>();
            this.enemyList = new List<PCustomDataType.PTrumpSetInfo>();
            XLua.DelegateBridge _c__Hotfix0_ctor = Proto.ZifuAttackMsg_123_10._c__Hotfix0_ctor;
            if (_c__Hotfix0_ctor != null) {
                _c__Hotfix0_ctor.__Gen_Delegate_Imp13(this);
            }
        }

        public static int getCode() {
            XLua.DelegateBridge _c__Hotfix0_getCode = Proto.ZifuAttackMsg_123_10.__Hotfix0_getCode;
            if (_c__Hotfix0_getCode != null) {
                return _c__Hotfix0_getCode.__Gen_Delegate_Imp22();
            }
            return 31498;
        }
        
        public void read(MemoryStream msdata) {
            XLua.DelegateBridge _c__Hotfix0_read = Proto.ZifuAttackMsg_123_10.__Hotfix0_read;
            if (_c__Hotfix0_read != null) {
                _c__Hotfix0_read.__Gen_Delegate_Imp21(this, msdata);
                return;
            }
            this.code = proto_util.readUShort(msdata);
            // name has variable length, so job, lvl, enemyX and enemyY can only be located after
            // readString has consumed the string. Every later offset therefore depends on this
            // call.
            this.name = proto_util.readString(msdata);
            this.job = proto_util.readUByte(msdata);
            this.lvl = proto_util.readUShort(msdata);
            // enemyX and enemyY are ushorts (0 to 65535) read as an x then y pair. Swapping the
            // lines would transpose the coordinates without any error.
            this.enemyX = proto_util.readUShort(msdata);
            this.enemyY = proto_util.readUShort(msdata);
            // selfList is always decoded before enemyList. Both lists use the same element type,
            // so swapping the two calls would not fail but would put each side's entries into the
            // other's list.
            PCustomDataType.PTrumpSetInfo.readLoop(msdata, this.selfList);
            PCustomDataType.PTrumpSetInfo.readLoop(msdata, this.enemyList);
        }
    }
}
namespace Proto {
    using System.IO;
    using System.Collections.Generic;
    /// <summary>
    /// Result message: a byte result followed by a list of PGoodsSimple rewards.
    /// </summary>
    public class ZifuAttackResultMsg_123_11 : BaseProto {
        public byte result;

        public List<PCustomDataType.PGoodsSimple> reward;

        private static XLua.DelegateBridge _c__Hotfix0_ctor;

        private static XLua.DelegateBridge __Hotfix0_getCode;

        private static XLua.DelegateBridge __Hotfix0_read;

        public ZifuAttackResultMsg_123_11() {
            // reward is allocated up front; when read passes it to the loop reader, the field
            // keeps this instance.
            this.reward = new List<PCustomDataType.PGoodsSimple>();
            XLua.DelegateBridge _c__Hotfix0_ctor = Proto.ZifuAttackResultMsg_123_11._c__Hotfix0_ctor;
            if (_c__Hotfix0_ctor != null) {
                _c__Hotfix0_ctor.__Gen_Delegate_Imp13(this);
            }
        }

        public static int getCode() {
            XLua.DelegateBridge _c__Hotfix0_getCode = Proto.ZifuAttackResultMsg_123_11.__Hotfix0_getCode;
            if (_c__Hotfix0_getCode != null) {
                return _c__Hotfix0_getCode.__Gen_Delegate_Imp22();
            }
            return 31499;
        }
        
        public void read(MemoryStream msdata) {
            XLua.DelegateBridge _c__Hotfix0_read = Proto.ZifuAttackResultMsg_123_11.__Hotfix0_read;
            if (_c__Hotfix0_read != null) {
                _c__Hotfix0_read.__Gen_Delegate_Imp21(this, msdata);
                return;
            }
            // result is a byte, so only values 0 to 255 can be reported. The reward list follows
            // it directly on the stream.
            this.result = proto_util.readUByte(msdata);
            PCustomDataType.PGoodsSimple.readLoop(msdata, this.reward);
        }
    }
}
namespace Proto {
    using System.IO;
    using System.Collections.Generic;
    /// <summary>
    /// Same pair of PTrumpSetInfo lists as the tail of ZifuAttackMsg_123_10, but without any scalar
    /// header.
    /// </summary>
    public class ZifuBattlePetMsg_123_15 : BaseProto {
        public List<PCustomDataType.PTrumpSetInfo> selfList;

        public List<PCustomDataType.PTrumpSetInfo> enemyList;

        private static XLua.DelegateBridge _c__Hotfix0_ctor;

        private static XLua.DelegateBridge __Hotfix0_getCode;

        private static XLua.DelegateBridge __Hotfix0_read;

        public ZifuBattlePetMsg_123_15() {
            // Both lists are created before the hotfix bridge runs, so neither is null when read
            // passes it on.
            this.selfList = new List<PCustomDataType.PTrumpSetInfo>();
            this.enemyList = new List<PCustomDataType.PTrumpSetInfo>();
            XLua.DelegateBridge _c__Hotfix0_ctor = Proto.ZifuBattlePetMsg_123_15._c__Hotfix0_ctor;
            if (_c__Hotfix0_ctor != null) {
                _c__Hotfix0_ctor.__Gen_Delegate_Imp13(this);
            }
        }

        public static int getCode() {
            XLua.DelegateBridge _c__Hotfix0_getCode = Proto.ZifuBattlePetMsg_123_15.__Hotfix0_getCode;
            if (_c__Hotfix0_getCode != null) {
                return _c__Hotfix0_getCode.__Gen_Delegate_Imp22();
            }
            return 31503;
        }
        
        public void read(MemoryStream msdata) {
            XLua.DelegateBridge _c__Hotfix0_read = Proto.ZifuBattlePetMsg_123_15.__Hotfix0_read;
            if (_c__Hotfix0_read != null) {
                _c__Hotfix0_read.__Gen_Delegate_Imp21(this, msdata);
                return;
            }
            // Order matters as in ZifuAttackMsg_123_10: selfList first, then enemyList. Each call
            // consumes a complete list before the next begins.
            PCustomDataType.PTrumpSetInfo.readLoop(msdata, this.selfList);
            PCustomDataType.PTrumpSetInfo.readLoop(msdata, this.enemyList);
        }
    }
}
namespace Proto {
    using System.IO;
    using System.Collections.Generic;
    /// <summary>
    /// Reply carrying a ushort code and the new attackMax as a byte.
    /// </summary>
    public class ZifuBuyAttackNumMsg_123_14 : BaseProto {
        public ushort code;

        public byte attackMax;

        private static XLua.DelegateBridge _c__Hotfix0_ctor;

        private static XLua.DelegateBridge __Hotfix0_getCode;

        private static XLua.DelegateBridge __Hotfix0_read;

        public ZifuBuyAttackNumMsg_123_14() {
            XLua.DelegateBridge _c__Hotfix0_ctor = Proto.ZifuBuyAttackNumMsg_123_14._c__Hotfix0_ctor;
            if (_c__Hotfix0_ctor != null) {
                _c__Hotfix0_ctor.__Gen_Delegate_Imp13(this);
            }
        }

        public static int getCode() {
            XLua.DelegateBridge _c__Hotfix0_getCode = Proto.ZifuBuyAttackNumMsg_123_14.__Hotfix0_getCode;
            if (_c__Hotfix0_getCode != null) {
                return _c__Hotfix0_getCode.__Gen_Delegate_Imp22();
            }
            return 31502;
        }
        
        public void read(MemoryStream msdata) {
            XLua.DelegateBridge _c__Hotfix0_read = Proto.ZifuBuyAttackNumMsg_123_14.__Hotfix0_read;
            if (_c__Hotfix0_read != null) {
                _c__Hotfix0_read.__Gen_Delegate_Imp21(this, msdata);
                return;
            }
            // attackMax is read after code. Together the two reads cover the whole built-in
            // payload.
            this.code = proto_util.readUShort(msdata);
            this.attackMax = proto_util.readUByte(msdata);
        }
    }
}
namespace Proto {
    using System.IO;
    using System.Collections.Generic;
    /// <summary>
    /// Reply carrying a ushort code and a byte state.
    /// </summary>
    public class ZifuFinishRefineMsg_123_4 : BaseProto {
        public ushort code;

        public byte state;

        private static XLua.DelegateBridge _c__Hotfix0_ctor;

        private static XLua.DelegateBridge __Hotfix0_getCode;

        private static XLua.DelegateBridge __Hotfix0_read;

        public ZifuFinishRefineMsg_123_4() {
            XLua.DelegateBridge _c__Hotfix0_ctor = Proto.ZifuFinishRefineMsg_123_4._c__Hotfix0_ctor;
            if (_c__Hotfix0_ctor != null) {
                _c__Hotfix0_ctor.__Gen_Delegate_Imp13(this);
            }
        }

        public static int getCode() {
            XLua.DelegateBridge _c__Hotfix0_getCode = Proto.ZifuFinishRefineMsg_123_4.__Hotfix0_getCode;
            if (_c__Hotfix0_getCode != null) {
                return _c__Hotfix0_getCode.__Gen_Delegate_Imp22();
            }
            return 31492;
        }
        
        public void read(MemoryStream msdata) {
            XLua.DelegateBridge _c__Hotfix0_read = Proto.ZifuFinishRefineMsg_123_4.__Hotfix0_read;
            if (_c__Hotfix0_read != null) {
                _c__Hotfix0_read.__Gen_Delegate_Imp21(this, msdata);
                return;
            }
            // code, then state. state is a byte, so it can only take values 0 to 255.
            this.code = proto_util.readUShort(msdata);
            this.state = proto_util.readUByte(msdata);
        }
    }
}
namespace Proto {
    using System.IO;
    using System.Collections.Generic;
    /// <summary>
    /// Reward reply: code, two uint amounts, then a list of goods.
    /// </summary>
    public class ZifuGetRewardMsg_123_5 : BaseProto {
        public ushort code;

        public uint expReward;

        public uint goldReward;

        public List<PCustomDataType.PGoodsSimple> goods;

        private static XLua.DelegateBridge _c__Hotfix0_ctor;

        private static XLua.DelegateBridge __Hotfix0_getCode;

        private static XLua.DelegateBridge __Hotfix0_read;

        public ZifuGetRewardMsg_123_5() {
            // goods exists from construction on, so the list is empty rather than null if read is
            // never called.
            this.goods = new List<PCustomDataType.PGoodsSimple>();
            XLua.DelegateBridge _c__Hotfix0_ctor = Proto.ZifuGetRewardMsg_123_5._c__Hotfix0_ctor;
            if (_c__Hotfix0_ctor != null) {
                _c__Hotfix0_ctor.__Gen_Delegate_Imp13(this);
            }
        }

        public static int getCode() {
            XLua.DelegateBridge _c__Hotfix0_getCode = Proto.ZifuGetRewardMsg_123_5.__Hotfix0_getCode;
            if (_c__Hotfix0_getCode != null) {
                return _c__Hotfix0_getCode.__Gen_Delegate_Imp22();
            }
            return 31493;
        }
        
        public void read(MemoryStream msdata) {
            XLua.DelegateBridge _c__Hotfix0_read = Proto.ZifuGetRewardMsg_123_5.__Hotfix0_read;
            if (_c__Hotfix0_read != null) {
                _c__Hotfix0_read.__Gen_Delegate_Imp21(this, msdata);
                return;
            }
            // The two uint amounts sit between code and the goods list. Changing either read's
            // width would misalign the start of the list.
            this.code = proto_util.readUShort(msdata);
            this.expReward = proto_util.readUInt(msdata);
            this.goldReward = proto_util.readUInt(msdata);
            PCustomDataType.PGoodsSimple.readLoop(msdata, this.goods);
        }
    }
}
namespace Proto {
    using System.IO;
    using System.Collections.Generic;
    /// <summary>
    /// Largest message here: eleven scalar fields followed by a list of PZifuPos entries.
    /// </summary>
    public class ZifuInfoMsg_123_1 : BaseProto {
        public ushort code;

        public ushort lvl;

        public uint exp;

        public byte state;

        public uint expReward;

        public uint goldReward;

        public byte refineNum;

        public byte refineMax;

        public byte attackNum;

        public byte attackMax;

        public ushort refreshCost;

        public List<PCustomDataType.PZifuPos> posList;

        private static XLua.DelegateBridge _c__Hotfix0_ctor;

        private static XLua.DelegateBridge __Hotfix0_getCode;

        private static XLua.DelegateBridge __Hotfix0_read;

        public ZifuInfoMsg_123_1() {
            // posList is allocated before the hotfix call; read later passes this same instance to
            // PZifuPos.readLoop.
            this.posList = new List<PCustomDataType.PZifuPos>();
            XLua.DelegateBridge _c__Hotfix0_ctor = Proto.ZifuInfoMsg_123_1._c__Hotfix0_ctor;
            if (_c__Hotfix0_ctor != null) {
                _c__Hotfix0_ctor.__Gen_Delegate_Imp13(this);
            }
        }

        public static int getCode() {
            XLua.DelegateBridge _c__Hotfix0_getCode = Proto.ZifuInfoMsg_123_1.__Hotfix0_getCode;
            if (_c__Hotfix0_getCode != null) {
                return _c__Hotfix0_getCode.__Gen_Delegate_Imp22();
            }
            return 31489;
        }
        
        public void read(MemoryStream msdata) {
            XLua.DelegateBridge _c__Hotfix0_read = Proto.ZifuInfoMsg_123_1.__Hotfix0_read;
            if (_c__Hotfix0_read != null) {
                _c__Hotfix0_read.__Gen_Delegate_Imp21(this, msdata);
                return;
            }
            // Eleven scalars precede posList, each advancing the stream by its own width. Reading
            // lvl with readUInt instead of readUShort, for example, would shift exp and every
            // later field, including the start of posList.
            this.code = proto_util.readUShort(msdata);
            this.lvl = proto_util.readUShort(msdata);
            this.exp = proto_util.readUInt(msdata);
            this.state = proto_util.readUByte(msdata);
            this.expReward = proto_util.readUInt(msdata);
            this.goldReward = proto_util.readUInt(msdata);
            // refineNum/refineMax and attackNum/attackMax are byte pairs read back to back. read
            // copies each pair without comparing the count to its maximum.
            this.refineNum = proto_util.readUByte(msdata);
            this.refineMax = proto_util.readUByte(msdata);
            this.attackNum = proto_util.readUByte(msdata);
            this.attackMax = proto_util.readUByte(msdata);
            // refreshCost is a ushort (0 to 65535) and is the last scalar before the list.
            this.refreshCost = proto_util.readUShort(msdata);
            PCustomDataType.PZifuPos.readLoop(msdata, this.posList);
        }
    }
}
namespace Proto {
    using System.IO;
    using System.Collections.Generic;
    /// <summary>
    /// Paged log message: a type byte, page and pageSum bytes, then a list of PZifuLog entries.
    /// </summary>
    public class ZifuLogInfoMsg_123_12 : BaseProto {
        public byte type;

        public byte page;

        public byte pageSum;

        public List<PCustomDataType.PZifuLog> info;

        private static XLua.DelegateBridge _c__Hotfix0_ctor;

        private static XLua.DelegateBridge __Hotfix0_getCode;

        private static XLua.DelegateBridge __Hotfix0_read;

        public ZifuLogInfoMsg_123_12() {
            // info is created here so that read can fill it in place and the field is never null.
            this.info = new List<PCustomDataType.PZifuLog>();
            XLua.DelegateBridge _c__Hotfix0_ctor = Proto.ZifuLogInfoMsg_123_12._c__Hotfix0_ctor;
            if (_c__Hotfix0_ctor != null) {
                _c__Hotfix0_ctor.__Gen_Delegate_Imp13(this);
            }
        }

        public static int getCode() {
            XLua.DelegateBridge _c__Hotfix0_getCode = Proto.ZifuLogInfoMsg_123_12.__Hotfix0_getCode;
            if (_c__Hotfix0_getCode != null) {
                return _c__Hotfix0_getCode.__Gen_Delegate_Imp22();
            }
            return 31500;
        }
        
        public void read(MemoryStream msdata) {
            XLua.DelegateBridge _c__Hotfix0_read = Proto.ZifuLogInfoMsg_123_12.__Hotfix0_read;
            if (_c__Hotfix0_read != null) {
                _c__Hotfix0_read.__Gen_Delegate_Imp21(this, msdata);
                return;
            }
            // page and pageSum are single bytes, so no more than 255 pages can be represented.
            // read does not check that page is at most pageSum.
            this.type = proto_util.readUByte(msdata);
            this.page = proto_util.readUByte(msdata);
            this.pageSum = proto_util.readUByte(msdata);
            // Log entries come after the three header bytes; their count and layout are handled by
            // PZifuLog.readLoop.
            PCustomDataType.PZifuLog.readLoop(msdata, this.info);
        }
    }
}
namespace Proto {
    using System.IO;
    using System.Collections.Generic;
    /// <summary>
    /// Has no data fields at all: the message is distinguished only by its type and getCode value.
    /// </summary>
    public class ZifuLogStateMsg_123_13 : BaseProto {
        private static XLua.DelegateBridge _c__Hotfix0_ctor;

        private static XLua.DelegateBridge __Hotfix0_getCode;

        private static XLua.DelegateBridge __Hotfix0_read;

        public ZifuLogStateMsg_123_13() {
            XLua.DelegateBridge _c__Hotfix0_ctor = Proto.ZifuLogStateMsg_123_13._c__Hotfix0_ctor;
            if (_c__Hotfix0_ctor != null) {
                _c__Hotfix0_ctor.__Gen_Delegate_Imp13(this);
            }
        }

        public static int getCode() {
            XLua.DelegateBridge _c__Hotfix0_getCode = Proto.ZifuLogStateMsg_123_13.__Hotfix0_getCode;
            if (_c__Hotfix0_getCode != null) {
                return _c__Hotfix0_getCode.__Gen_Delegate_Imp22();
            }
            return 31501;
        }
        
        /// <summary>
        /// With no read hotfix, this method reads nothing and leaves the stream position unchanged.
        /// Only a registered hotfix would consume bytes from msdata.
        /// </summary>
        public void read(MemoryStream msdata) {
            XLua.DelegateBridge _c__Hotfix0_read = Proto.ZifuLogStateMsg_123_13.__Hotfix0_read;
            if (_c__Hotfix0_read != null) {
                _c__Hotfix0_read.__Gen_Delegate_Imp21(this, msdata);
                return;
            }
        }
    }
}
namespace Proto {
    using System.IO;
    using System.Collections.Generic;
    /// <summary>
    /// Refine reply: code, state, remainTime, refineNum and refreshCost, all scalars.
    /// </summary>
    public class ZifuRefineMsg_123_3 : BaseProto {
        public ushort code;

        public byte state;

        public ushort remainTime;

        public byte refineNum;

        public ushort refreshCost;

        private static XLua.DelegateBridge _c__Hotfix0_ctor;

        private static XLua.DelegateBridge __Hotfix0_getCode;

        private static XLua.DelegateBridge __Hotfix0_read;

        public ZifuRefineMsg_123_3() {
            XLua.DelegateBridge _c__Hotfix0_ctor = Proto.ZifuRefineMsg_123_3._c__Hotfix0_ctor;
            if (_c__Hotfix0_ctor != null) {
                _c__Hotfix0_ctor.__Gen_Delegate_Imp13(this);
            }
        }

        public static int getCode() {
            XLua.DelegateBridge _c__Hotfix0_getCode = Proto.ZifuRefineMsg_123_3.__Hotfix0_getCode;
            if (_c__Hotfix0_getCode != null) {
                return _c__Hotfix0_getCode.__Gen_Delegate_Imp22();
            }
            return 31491;
        }
        
        public void read(MemoryStream msdata) {
            XLua.DelegateBridge _c__Hotfix0_read = Proto.ZifuRefineMsg_123_3.__Hotfix0_read;
            if (_c__Hotfix0_read != null) {
                _c__Hotfix0_read.__Gen_Delegate_Imp21(this, msdata);
                return;
            }
            // Five reads in fixed order with mixed widths (ushort, byte, ushort, byte, ushort).
            // Changing one width shifts every later field, for example reading state as a ushort
            // would start remainTime one field late.
            this.code = proto_util.readUShort(msdata);
            this.state = proto_util.readUByte(msdata);
            // remainTime is a ushort, so it can only carry values from 0 to 65535.
            this.remainTime = proto_util.readUShort(msdata);
            this.refineNum = proto_util.readUByte(msdata);
            this.refreshCost = proto_util.readUShort(msdata);
        }
    }
}
namespace Proto {
    using System.IO;
    using System.Collections.Generic;
    /// <summary>
    /// Reply carrying a code and a replacement list of PZifuAttack entries, the same element type
    /// as ZifuAttackListMsg_123_8 but without the attack counters.
    /// </summary>
    public class ZifuRefreshAttackListMsg_123_9 : BaseProto {
        public ushort code;

        public List<PCustomDataType.PZifuAttack> list;

        private static XLua.DelegateBridge _c__Hotfix0_ctor;

        private static XLua.DelegateBridge __Hotfix0_getCode;

        private static XLua.DelegateBridge __Hotfix0_read;

        public ZifuRefreshAttackListMsg_123_9() {
            // list is allocated before the hotfix bridge runs, so read always passes a live list
            // to PZifuAttack.readLoop.
            this.list = new List<PCustomDataType.PZifuAttack>();
            XLua.DelegateBridge _c__Hotfix0_ctor = Proto.ZifuRefreshAttackListMsg_123_9._c__Hotfix0_ctor;
            if (_c__Hotfix0_ctor != null) {
                _c__Hotfix0_ctor.__Gen_Delegate_Imp13(this);
            }
        }

        public static int getCode() {
            XLua.DelegateBridge _c__Hotfix0_getCode = Proto.ZifuRefreshAttackListMsg_123_9.__Hotfix0_getCode;
            if (_c__Hotfix0_getCode != null) {
                return _c__Hotfix0_getCode.__Gen_Delegate_Imp22();
            }
            return 31497;
        }
        
        public void read(MemoryStream msdata) {
            XLua.DelegateBridge _c__Hotfix0_read = Proto.ZifuRefreshAttackListMsg_123_9.__Hotfix0_read;
            if (_c__Hotfix0_read != null) {
                _c__Hotfix0_read.__Gen_Delegate_Imp21(this, msdata);
                return;
            }
            // code is read before the list. The list's length is handled inside
            // PZifuAttack.readLoop, so code's position on the stream is fixed.
            this.code = proto_util.readUShort(msdata);
            PCustomDataType.PZifuAttack.readLoop(msdata, this.list);
        }
    }
}
