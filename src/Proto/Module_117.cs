/*
 * Builds request packets for module 117: each static method allocates a fresh MemoryStream, writes
 * the module code and then its own action code through writeUByte, appends its arguments in
 * parameter order and hands the stream to the caller. Calls therefore share no state.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Proto {
    /// <summary>
    /// Module 117 requests: the module byte 117, the action byte, then the fields in parameter
    /// order.
    /// </summary>
    public class Module_117 {
		public static MemoryStream write_117_2() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (117);
			stream.writeUByte (2);
			return stream;
		}
		/// <summary>
		/// The two flags follow the header in this order, so swapping the writes would swap their
		/// meaning for the receiver.
		/// </summary>
		public static MemoryStream write_117_5(bool isDouble, bool isAuto) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (117);
			stream.writeUByte (5);
			stream.writeBool (isDouble);
			stream.writeBool (isAuto);
			return stream;
		}
		public static MemoryStream write_117_6(uint gamiId) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (117);
			stream.writeUByte (6);
			stream.writeUInt (gamiId);
			return stream;
		}
		public static MemoryStream write_117_7(byte type, uint id) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (117);
			stream.writeUByte (7);
			stream.writeUByte (type);
			stream.writeUInt (id);
			return stream;
		}
    }
}
