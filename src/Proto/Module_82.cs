/*
 * Builds module 82 requests. Every static writer fills a new MemoryStream with 82, the action byte
 * and one or two byte-sized arguments, and no call affects another.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Proto {
    /// <summary>
    /// Module 82 requests: the module byte 82, the action byte, then the fields in parameter
    /// order.
    /// </summary>
    public class Module_82 {
		/// <summary>
		/// type is written before num. Both are single bytes, so num cannot exceed 255.
		/// </summary>
		public static MemoryStream write_82_3(byte type, byte num) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (82);
			stream.writeUByte (3);
			stream.writeUByte (type);
			stream.writeUByte (num);
			return stream;
		}
		public static MemoryStream write_82_4(byte resId) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (82);
			stream.writeUByte (4);
			stream.writeUByte (resId);
			return stream;
		}
		/// <summary>
		/// resId comes first, then type. Actions 4, 6 and 7 send resId alone.
		/// </summary>
		public static MemoryStream write_82_5(byte resId, byte type) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (82);
			stream.writeUByte (5);
			stream.writeUByte (resId);
			stream.writeUByte (type);
			return stream;
		}
		public static MemoryStream write_82_6(byte resId) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (82);
			stream.writeUByte (6);
			stream.writeUByte (resId);
			return stream;
		}
		public static MemoryStream write_82_7(byte resId) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (82);
			stream.writeUByte (7);
			stream.writeUByte (resId);
			return stream;
		}
    }
}
