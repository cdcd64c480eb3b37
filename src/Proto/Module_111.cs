/*
 * Writers for module 111. They keep no shared state, and each returns a new stream that the caller
 * owns.
 */
using System;
using System.IO;

namespace Proto {
    /// <summary>
    /// Module 111, the brave duel. Each writer returns a new stream holding the module byte, the action byte, then its
    /// arguments in order.
    /// </summary>
    public class Module_111 {
		/// <summary>
		/// Actions 2, 3, 4, 5 and 9 carry no body, so their streams hold just the two header bytes.
		/// </summary>
		public static MemoryStream write_111_2() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (111);
			stream.writeUByte (2);
			return stream;
		}
		public static MemoryStream write_111_3() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (111);
			stream.writeUByte (3);
			return stream;
		}
		public static MemoryStream write_111_4() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (111);
			stream.writeUByte (4);
			return stream;
		}
		public static MemoryStream write_111_5() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (111);
			stream.writeUByte (5);
			return stream;
		}
		/// <summary>
		/// The body is type as one byte, hp as a ulong and mp as a uint. hp is wider than mp, so
		/// the two cannot swap places without breaking the read on the other side.
		/// </summary>
		public static MemoryStream write_111_8(byte type, ulong hp, uint mp) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (111);
			stream.writeUByte (8);
			stream.writeUByte(type);
			stream.writeULong(hp);
			stream.writeUInt(mp);
			return stream;
		}
		public static MemoryStream write_111_9() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (111);
			stream.writeUByte (9);
			return stream;
		}
		/// <summary>
		/// id is one byte, so only values 0–255 can be sent.
		/// </summary>
		public static MemoryStream write_111_10(byte id) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (111);
			stream.writeUByte (10);
			stream.writeUByte(id);
			return stream;
		}
    }
}
