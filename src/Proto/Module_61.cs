/*
 * Builds the client's module 61 marriage packets as new MemoryStream objects, one static method
 * per action, with no shared state or required order. Over half of them take no arguments and send
 * only the header. The rest send ids as ulong or uint, so the declared width of each id has to
 * match what the receiver expects for that action.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Proto {
    /// <summary>
    /// Marriage (propose, divorce, wedding room, guests, ritual, pray, party rank): each writer returns a
    /// new stream holding the module byte 61, the action byte, then the fields in parameter order.
    /// </summary>
    public class Module_61 {
		public static MemoryStream write_61_1(ulong id) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (61);
			stream.writeUByte (1);
			// id goes out as a ulong, as it does in write_61_15.
			stream.writeULong(id);
			return stream;
		}
		public static MemoryStream write_61_2(byte type,bool isForce) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (61);
			stream.writeUByte (2);
			// type is a byte followed by isForce as a bool.
			stream.writeUByte(type);
			stream.writeBool(isForce);
			return stream;
		}
		/// <summary>
		/// The order is type, then the ulong roleId, then isAgree, so write_61_3(1, r, true) sends
		/// 61, 3, 1, r, true.
		/// </summary>
		public static MemoryStream write_61_3(byte type,ulong roleId,bool isAgree) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (61);
			stream.writeUByte (3);
			stream.writeUByte(type);
			stream.writeULong(roleId);
			stream.writeBool(isAgree);
			return stream;
		}
		/// <summary>
		/// This and the other argument-free writers below hold just 61 and the action number.
		/// </summary>
		public static MemoryStream write_61_6() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (61);
			stream.writeUByte (6);
			return stream;
		}
		/// <summary>
		/// The four fields go out as a ushort roomId, the theme and type bytes, and then a uint
		/// goodsId.
		/// </summary>
		public static MemoryStream write_61_7(ushort roomId,byte theme,byte type,uint goodsId) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (61);
			stream.writeUByte (7);
			stream.writeUShort(roomId);
			stream.writeUByte(theme);
			stream.writeUByte(type);
			stream.writeUInt(goodsId);
			return stream;
		}
		public static MemoryStream write_61_9() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (61);
			stream.writeUByte (9);
			return stream;
		}
		/// <summary>
		/// type is the only payload byte, with no range check.
		/// </summary>
		public static MemoryStream write_61_10(byte type) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (61);
			stream.writeUByte (10);
			stream.writeUByte(type);
			return stream;
		}
		public static MemoryStream write_61_11() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (61);
			stream.writeUByte (11);
			return stream;
		}
		public static MemoryStream write_61_13() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (61);
			stream.writeUByte (13);
			return stream;
		}
		public static MemoryStream write_61_14() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (61);
			stream.writeUByte (14);
			return stream;
		}
		/// <summary>
		/// This id is a ulong, written exactly as in write_61_1.
		/// </summary>
		public static MemoryStream write_61_15(ulong id) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (61);
			stream.writeUByte (15);
			stream.writeULong(id);
			return stream;
		}
		public static MemoryStream write_61_16() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (61);
			stream.writeUByte (16);
			return stream;
		}
		public static MemoryStream write_61_17() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (61);
			stream.writeUByte (17);
			return stream;
		}
		public static MemoryStream write_61_18() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (61);
			stream.writeUByte (18);
			return stream;
		}
		public static MemoryStream write_61_22() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (61);
			stream.writeUByte (22);
			return stream;
		}
		public static MemoryStream write_61_31() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (61);
			stream.writeUByte (31);
			return stream;
		}
		public static MemoryStream write_61_32() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (61);
			stream.writeUByte (32);
			return stream;
		}
		public static MemoryStream write_61_36() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (61);
			stream.writeUByte (36);
			return stream;
		}
		public static MemoryStream write_61_45() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (61);
			stream.writeUByte (45);
			return stream;
		}
		/// <summary>
		/// Unlike write_61_1 and write_61_15, this id is a uint.
		/// </summary>
		public static MemoryStream write_61_46(uint id) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (61);
			stream.writeUByte (46);
			stream.writeUInt(id);
			return stream;
		}
		/// <summary>
		/// The last no-argument request in this module, again just the two header bytes.
		/// </summary>
		public static MemoryStream write_61_47() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (61);
			stream.writeUByte (47);
			return stream;
		}
	}
}
