/*
 * Builds the client's module 59 melee packets as new MemoryStream objects, one static method per
 * action. Most of them send only the header, and the methods share no state or call order.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Proto {
    /// <summary>
    /// Module 59, the melee (luan dou). Each writer returns a new stream holding the module byte, the action byte, then its
    /// arguments in order.
    /// </summary>
    public class Module_59 {
		/// <summary>
		/// write_59_1, 3, 4, 10 and 11 take no arguments, so their packets hold just 59 and the
		/// action number.
		/// </summary>
		public static MemoryStream write_59_1() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (59);
			stream.writeUByte (1);
			return stream;
		}
		public static MemoryStream write_59_2(byte page) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (59);
			stream.writeUByte (2);
			// page is a single byte with no range check.
			stream.writeUByte(page);
			return stream;
		}
		public static MemoryStream write_59_3() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (59);
			stream.writeUByte (3);
			return stream;
		}
		public static MemoryStream write_59_4() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (59);
			stream.writeUByte (4);
			return stream;
		}
		public static MemoryStream write_59_10() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (59);
			stream.writeUByte (10);
			return stream;
		}
		public static MemoryStream write_59_11() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (59);
			stream.writeUByte (11);
			return stream;
		}
		public static MemoryStream write_59_12(List<ushort> ids) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (59);
			stream.writeUByte (12);
			// The ushort list goes through the stream's own writeLoopUShort extension, not through
			// proto_util, so its layout depends on that method.
			stream.writeLoopUShort(ids);
			return stream;
		}
    }
}
