/*
 * Builds module 85 requests through static writers that each create a new MemoryStream holding 85
 * and the action byte. Most actions send only this header; action 3 adds a bool and action 12 adds
 * a ulong role id.
 */
using System;
using System.IO;

namespace Proto {
    /// <summary>
    /// Module 85 requests: the module byte 85, the action byte, then the fields in parameter
    /// order.
    /// </summary>
    public class Module_85 {
		/// <summary>
		/// isAutoBuy is the only field and is written through writeBool.
		/// </summary>
		public static MemoryStream write_85_3(bool isAutoBuy) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (85);
			stream.writeUByte (3);
			stream.writeBool (isAutoBuy);
			return stream;
		}
		public static MemoryStream write_85_4() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (85);
			stream.writeUByte (4);
			return stream;
		}
		public static MemoryStream write_85_5() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (85);
			stream.writeUByte (5);
			return stream;
		}
		public static MemoryStream write_85_6() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (85);
			stream.writeUByte (6);
			return stream;
		}
		public static MemoryStream write_85_9() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (85);
			stream.writeUByte (9);
			return stream;
		}
		public static MemoryStream write_85_11() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (85);
			stream.writeUByte (11);
			return stream;
		}
		/// <summary>
		/// The role id is sent as a ulong, the same width modules 76 and 77 use for role ids.
		/// </summary>
		public static MemoryStream write_85_12(ulong roleId) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (85);
			stream.writeUByte (12);
			stream.writeULong (roleId);
			return stream;
		}
    }
}
