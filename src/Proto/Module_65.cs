/*
 * Builds the client's requests for module 65 through static writers that share no state. Each call
 * creates its own MemoryStream, writes the fixed module byte 65 and a fixed action byte, and for
 * actions 3, 4 and 13 appends one page byte. The stream is returned exactly as written, with no
 * Position reset here, so the sender decides how to read it out. The writers can be called in any
 * order and as often as needed.
 */
using System;
using System.IO;

namespace Proto {
    /// <summary>
    /// Module 65, the king's tournament. Each writer returns a new stream holding the module byte, the action byte, then its
    /// arguments in order.
    /// </summary>
    public class Module_65 {
		/// <summary>
		/// Takes no arguments, so the request is only the two header bytes, 65 and then 2.
		/// </summary>
		public static MemoryStream write_65_2() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (65);
			stream.writeUByte (2);
			return stream;
		}
		/// <summary>
		/// The page is sent as one unsigned byte, so only pages 0 to 255 can be requested. Actions
		/// 4 and 13 use the same layout.
		/// </summary>
		public static MemoryStream write_65_3(byte page) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (65);
			stream.writeUByte (3);
			stream.writeUByte(page);
			return stream;
		}
		public static MemoryStream write_65_4(byte page) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (65);
			stream.writeUByte (4);
			stream.writeUByte(page);
			return stream;
		}
		public static MemoryStream write_65_5() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (65);
			stream.writeUByte (5);
			return stream;
		}
		public static MemoryStream write_65_6() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (65);
			stream.writeUByte (6);
			return stream;
		}
		public static MemoryStream write_65_12() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (65);
			stream.writeUByte (12);
			return stream;
		}
		public static MemoryStream write_65_13(byte page) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (65);
			stream.writeUByte (13);
			stream.writeUByte(page);
			return stream;
		}
		public static MemoryStream write_65_16() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (65);
			stream.writeUByte (16);
			return stream;
		}
		public static MemoryStream write_65_17() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (65);
			stream.writeUByte (17);
			return stream;
		}
		public static MemoryStream write_65_20() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (65);
			stream.writeUByte (20);
			return stream;
		}
    }
}
