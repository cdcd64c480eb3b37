/*
 * Builds the requests for module 77 through stateless static writers. Each call starts a new
 * MemoryStream, writes 77 and the action byte, then any arguments in parameter order; most actions
 * carry only the two header bytes. Role ids are sent as ulong, bool flags through writeBool, and
 * small ids and choices as single bytes. The only list, in action 30, goes through
 * proto_util.writeLoopUByte. The receiver reads by position, so order and width define the request
 * format.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Proto {
    /// <summary>
    /// Love (lover, baby, love tasks, box): each writer returns a new stream holding the module byte 77,
    /// the action byte, then the fields in parameter order.
    /// </summary>
    public class Module_77 {
		public static MemoryStream write_77_1(ulong roleId) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (77);
			stream.writeUByte (1);
			stream.writeULong(roleId);
			return stream;
		}
		/// <summary>
		/// The order is the type byte, then the ulong roleId, then the isAgree bool: three fields
		/// of three different types, and moving one changes how the others are read.
		/// </summary>
		public static MemoryStream write_77_3(byte type,ulong roleId,bool isAgree) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (77);
			stream.writeUByte (3);
			stream.writeUByte(type);
			stream.writeULong(roleId);
			stream.writeBool(isAgree);
			return stream;
		}
		public static MemoryStream write_77_6() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (77);
			stream.writeUByte (6);
			return stream;
		}
		/// <summary>
		/// isDouble is the only field and is written with writeBool.
		/// </summary>
		public static MemoryStream write_77_7(bool isDouble) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (77);
			stream.writeUByte (7);
			stream.writeBool(isDouble);
			return stream;
		}
		public static MemoryStream write_77_10() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (77);
			stream.writeUByte (10);
			return stream;
		}
		public static MemoryStream write_77_11() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (77);
			stream.writeUByte (11);
			return stream;
		}
		public static MemoryStream write_77_12() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (77);
			stream.writeUByte (12);
			return stream;
		}
		/// <summary>
		/// The id here is a byte, so it ranges from 0 to 255, while write_77_19 sends its id as a
		/// uint.
		/// </summary>
		public static MemoryStream write_77_13(byte id) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (77);
			stream.writeUByte (13);
			stream.writeUByte(id);
			return stream;
		}
		public static MemoryStream write_77_14() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (77);
			stream.writeUByte (14);
			return stream;
		}
		/// <summary>
		/// The answer is sent as one unsigned byte. The caller picks its value, and nothing here
		/// checks it.
		/// </summary>
		public static MemoryStream write_77_15(byte answer) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (77);
			stream.writeUByte (15);
			stream.writeUByte(answer);
			return stream;
		}
		public static MemoryStream write_77_17() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (77);
			stream.writeUByte (17);
			return stream;
		}
		public static MemoryStream write_77_18() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (77);
			stream.writeUByte (18);
			return stream;
		}
		public static MemoryStream write_77_19(uint id) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (77);
			stream.writeUByte (19);
			stream.writeUInt(id);
			return stream;
		}
		/// <summary>
		/// Uses the same byte-sized id as write_77_13, under action 21.
		/// </summary>
		public static MemoryStream write_77_21(byte id) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (77);
			stream.writeUByte (21);
			stream.writeUByte(id);
			return stream;
		}
		public static MemoryStream write_77_22() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (77);
			stream.writeUByte (22);
			return stream;
		}
		public static MemoryStream write_77_23() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (77);
			stream.writeUByte (23);
			return stream;
		}
		public static MemoryStream write_77_24() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (77);
			stream.writeUByte (24);
			return stream;
		}
		public static MemoryStream write_77_25() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (77);
			stream.writeUByte (25);
			return stream;
		}
		public static MemoryStream write_77_26(byte type) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (77);
			stream.writeUByte (26);
			stream.writeUByte(type);
			return stream;
		}
		/// <summary>
		/// The task ids are bytes, each limited to 0 to 255. The whole list is written after the
		/// header by proto_util.writeLoopUByte, which handles its framing.
		/// </summary>
		public static MemoryStream write_77_30(List<byte> taskList) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (77);
			stream.writeUByte (30);
			proto_util.writeLoopUByte(stream, taskList);
			return stream;
		}
	}
}
