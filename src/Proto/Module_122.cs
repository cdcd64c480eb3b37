/*
 * Serialises requests for module 122 into fresh MemoryStreams: the module code, an action code,
 * then any argument in parameter order. Actions 3 and 4 take the same ulong id, and actions 5, 7
 * and 8 take nothing, so each of those groups differs only in the action code.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Proto {
    /// <summary>
    /// Love seeking board: each writer returns a new stream holding the module byte 122, the action byte,
    /// then the fields in parameter order.
    /// </summary>
    public class Module_122 {
		/// <summary>
		/// type is written before page, so write_122_1(2, 1) gives 122, 1, the byte 2, then page 1
		/// as a uint.
		/// </summary>
		public static MemoryStream write_122_1(byte type,uint page) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (122);
			stream.writeUByte (1);
			stream.writeUByte(type);
			stream.writeUInt(page);
			return stream;
		}
		/// <summary>
		/// The note's layout on the wire is whatever writeString produces; nothing here checks its
		/// length or content.
		/// </summary>
		public static MemoryStream write_122_2(string note) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (122);
			stream.writeUByte (2);
			stream.writeString(note);
			return stream;
		}
		public static MemoryStream write_122_3(ulong id) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (122);
			stream.writeUByte (3);
			stream.writeULong(id);
			return stream;
		}
		public static MemoryStream write_122_4(ulong id) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (122);
			stream.writeUByte (4);
			stream.writeULong(id);
			return stream;
		}
		public static MemoryStream write_122_5() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (122);
			stream.writeUByte (5);
			return stream;
		}
		public static MemoryStream write_122_7() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (122);
			stream.writeUByte (7);
			return stream;
		}
		public static MemoryStream write_122_8() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (122);
			stream.writeUByte (8);
			return stream;
		}
	}
}
