/*
 * Writers for module 116. Each call builds an independent stream that the caller owns.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Proto {
    /// <summary>
    /// Module 116 requests: the module byte 116, the action byte, then the fields in parameter
    /// order.
    /// </summary>
    public class Module_116 {
		public static MemoryStream write_116_1(byte type) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (116);
			stream.writeUByte (1);
			stream.writeUByte (type);
			return stream;
		}
		/// <summary>
		/// id is written before moneyType, and both are single bytes. Reversing them would make the
		/// receiver read each value as the other.
		/// </summary>
		public static MemoryStream write_116_2(byte id, byte moneyType) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (116);
			stream.writeUByte (2);
			stream.writeUByte (id);
			stream.writeUByte (moneyType);
			return stream;
		}
		/// <summary>
		/// Action 3 has no body, only the module and action bytes.
		/// </summary>
		public static MemoryStream write_116_3() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (116);
			stream.writeUByte (3);
			return stream;
		}
		/// <summary>
		/// Sends only the moneyType byte after the header.
		/// </summary>
		public static MemoryStream write_116_4(byte moneyType) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (116);
			stream.writeUByte (4);
			stream.writeUByte (moneyType);
			return stream;
		}
    }
}
