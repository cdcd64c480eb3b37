/*
 * Builds module 67 requests. Each static call starts a fresh MemoryStream, writes 67 and the
 * action byte, and for actions 2, 3 and 6 appends one uint id. Calls share no state.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Proto {
    /// <summary>
    /// Module 67 requests: the module byte 67, the action byte, then the fields in parameter
    /// order.
    /// </summary>
    public class Module_67 {
		public static MemoryStream write_67_1() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (67);
			stream.writeUByte (1);
			return stream;
		}
		/// <summary>
		/// The goods id is written as a uint directly after the two header bytes, so the request is
		/// the header plus this one field.
		/// </summary>
		public static MemoryStream write_67_2(uint goodsId) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (67);
			stream.writeUByte (2);
			stream.writeUInt (goodsId);
			return stream;
		}
		public static MemoryStream write_67_3(uint treeId) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (67);
			stream.writeUByte (3);
			stream.writeUInt (treeId);
			return stream;
		}
		public static MemoryStream write_67_4() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (67);
			stream.writeUByte (4);
			return stream;
		}
		public static MemoryStream write_67_6(uint boxId) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (67);
			stream.writeUByte (6);
			stream.writeUInt (boxId);
			return stream;
		}
    }
}
