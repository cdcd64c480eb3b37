/*
 * Builds mail requests for module 12, each as a new MemoryStream that begins with 12 and an action
 * code and carries at most one argument. Actions 1, 7 and 8 take the same single sort byte, and
 * actions 3 and 4 take the same uint mail id, so the action code alone selects the operation.
 * Nothing is sent here; the caller owns and sends the stream.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Proto {
    /// <summary>
    /// Mail: each writer returns a new stream holding the module byte 12, the action byte, then the
    /// fields in parameter order.
    /// </summary>
    public class Module_12 {
		public static MemoryStream write_12_1(byte sort) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (12);
			stream.writeUByte (1);
			stream.writeUByte(sort);
			return stream;
		}
		public static MemoryStream write_12_3(uint mailId) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (12);
			stream.writeUByte (3);
			stream.writeUInt(mailId);
			return stream;
		}
		public static MemoryStream write_12_4(uint mailId) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (12);
			stream.writeUByte (4);
			stream.writeUInt(mailId);
			return stream;
		}
		public static MemoryStream write_12_7(byte sort) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (12);
			stream.writeUByte (7);
			stream.writeUByte(sort);
			return stream;
		}
		public static MemoryStream write_12_8(byte sort) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (12);
			stream.writeUByte (8);
			stream.writeUByte(sort);
			return stream;
		}
		/// <summary>
		/// Action 9 has no payload, so the stream holds only the module and action codes.
		/// </summary>
		public static MemoryStream write_12_9() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (12);
			stream.writeUByte (9);
			return stream;
		}
		public static MemoryStream write_12_10(uint id) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (12);
			stream.writeUByte (10);
			stream.writeUInt(id);
			return stream;
		}
	}
}
