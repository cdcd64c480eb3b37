/*
 * Builds the client's module 3 request packets, one static method per action, each returning a new
 * MemoryStream that the caller goes on to use. The methods share no state and can be called in any
 * order. The order of the writes inside a method is the layout of that packet, so swapping two
 * writes changes which field the receiver reads where.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto {
    /// <summary>
    /// Role requests: look at another role, rename, pk mode, mp and facing sync, revive, rebirth, off-line hook, worship.
    /// Each writer puts the module byte, then the action byte, then its arguments in order.
    /// </summary>
    public class Module_3 {
		public static MemoryStream write_3_3(ulong roleId) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (3);
			stream.writeUByte (3);
			// roleId goes out through writeULong, the only 64-bit field in this module.
			stream.writeULong(roleId);
			return stream;
		}
		/// <summary>
		/// write_3_7 and write_3_8 carry the same single string, so only the action byte, 7 or 8,
		/// tells the two requests apart.
		/// </summary>
		public static MemoryStream write_3_7(string name) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (3);
			stream.writeUByte (7);
			stream.writeString(name);
			return stream;
		}
		public static MemoryStream write_3_8(string name) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (3);
			stream.writeUByte (8);
			stream.writeString(name);
			return stream;
		}
		/// <summary>
		/// pkMode is passed through as a raw byte; nothing here checks its range.
		/// </summary>
		public static MemoryStream write_3_14(byte pkMode) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (3);
			stream.writeUByte (14);
			stream.writeUByte(pkMode);
			return stream;
		}
		public static MemoryStream write_3_15(uint mp) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (3);
			stream.writeUByte (15);
			stream.writeUInt(mp);
			return stream;
		}
		/// <summary>
		/// This and the other argument-free writers hold just the two header bytes, 3 then the
		/// action number.
		/// </summary>
		public static MemoryStream write_3_16() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (3);
			stream.writeUByte (16);
			return stream;
		}
		public static MemoryStream write_3_20(byte type) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (3);
			stream.writeUByte (20);
			stream.writeUByte(type);
			return stream;
		}
		public static MemoryStream write_3_50() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (3);
			stream.writeUByte (50);
			return stream;
		}
		public static MemoryStream write_3_54() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (3);
			stream.writeUByte (54);
			return stream;
		}
		public static MemoryStream write_3_57() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (3);
			stream.writeUByte (57);
			return stream;
		}
		public static MemoryStream write_3_60() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (3);
			stream.writeUByte (60);
			return stream;
		}
		public static MemoryStream write_3_62() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (3);
			stream.writeUByte (62);
			return stream;
		}
		/// <summary>
		/// For example, write_3_63(2, 5) writes 3, 63, 2, 5: index comes before type.
		/// </summary>
		public static MemoryStream write_3_63(byte index, byte type) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (3);
			stream.writeUByte (63);
			stream.writeUByte(index);
			stream.writeUByte(type);
			return stream;
		}
	}
}
