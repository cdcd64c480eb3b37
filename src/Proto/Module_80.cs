/*
 * Builds module 80 requests. Each static call writes 80, the action byte and any id and type bytes
 * into a fresh MemoryStream, and no state is kept between calls.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Proto {
    /// <summary>
    /// Module 80 requests: the module byte 80, the action byte, then the fields in parameter
    /// order.
    /// </summary>
    public class Module_80 {
		public static MemoryStream write_80_1() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (80);
			stream.writeUByte (1);
			return stream;
		}
		/// <summary>
		/// The id is written before the type, each as a single byte.
		/// </summary>
		public static MemoryStream write_80_2(byte id, byte type) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (80);
			stream.writeUByte (2);
			stream.writeUByte (id);
			stream.writeUByte (type);
			return stream;
		}
		public static MemoryStream write_80_3() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (80);
			stream.writeUByte (3);
			return stream;
		}
		/// <summary>
		/// Only the id byte follows the header; no type is sent here.
		/// </summary>
		public static MemoryStream write_80_5(byte id) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (80);
			stream.writeUByte (5);
			stream.writeUByte (id);
			return stream;
		}
    }
}
