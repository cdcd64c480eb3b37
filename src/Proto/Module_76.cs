/*
 * Builds the requests for module 76 through stateless static writers. Each call creates a new
 * MemoryStream, writes 76 and the action byte, then the arguments in parameter order. Role ids are
 * ulong; other ids, counts and dates are uint; pages are a byte or a ushort depending on the
 * action; flags are bytes or bools; text uses writeString. The only action with a list, 22, passes
 * it to proto_util.writeLoopString after the content string. The receiver decodes by position, so
 * the order and widths here define the request format.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Proto {
    /// <summary>
    /// Personal zone and moments: each writer returns a new stream holding the module byte 76, the action
    /// byte, then the fields in parameter order.
    /// </summary>
    public class Module_76 {
		public static MemoryStream write_76_1(ulong roleId) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (76);
			stream.writeUByte (1);
			stream.writeULong(roleId);
			return stream;
		}
		/// <summary>
		/// The role id is sent as a ulong and the page as one byte, so this request can only reach
		/// pages 0 to 255. Actions 21, 28 and 33 send the page as a ushort instead.
		/// </summary>
		public static MemoryStream write_76_2(ulong roleId,byte page) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (76);
			stream.writeUByte (2);
			stream.writeULong(roleId);
			stream.writeUByte(page);
			return stream;
		}
		public static MemoryStream write_76_4(string note) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (76);
			stream.writeUByte (4);
			stream.writeString(note);
			return stream;
		}
		public static MemoryStream write_76_5(ulong roleId) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (76);
			stream.writeUByte (5);
			stream.writeULong(roleId);
			return stream;
		}
		/// <summary>
		/// The order is the ulong roleId, then the uint id, with the content string last.
		/// </summary>
		public static MemoryStream write_76_6(ulong roleId,uint id,string content) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (76);
			stream.writeUByte (6);
			stream.writeULong(roleId);
			stream.writeUInt(id);
			stream.writeString(content);
			return stream;
		}
		public static MemoryStream write_76_7(uint num) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (76);
			stream.writeUByte (7);
			stream.writeUInt(num);
			return stream;
		}
		public static MemoryStream write_76_8() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (76);
			stream.writeUByte (8);
			return stream;
		}
		public static MemoryStream write_76_9(uint id) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (76);
			stream.writeUByte (9);
			stream.writeUInt(id);
			return stream;
		}
		/// <summary>
		/// The flag is sent as a byte, not through writeBool as in write_76_32, so the caller
		/// chooses its numeric value.
		/// </summary>
		public static MemoryStream write_76_10(byte isFriLimit) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (76);
			stream.writeUByte (10);
			stream.writeUByte(isFriLimit);
			return stream;
		}
		/// <summary>
		/// Writes two bytes after the header, type first and then showType.
		/// </summary>
		public static MemoryStream write_76_11(byte type,byte showType) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (76);
			stream.writeUByte (11);
			stream.writeUByte(type);
			stream.writeUByte(showType);
			return stream;
		}
		public static MemoryStream write_76_12() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (76);
			stream.writeUByte (12);
			return stream;
		}
		public static MemoryStream write_76_13(byte sex) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (76);
			stream.writeUByte (13);
			stream.writeUByte(sex);
			return stream;
		}
		public static MemoryStream write_76_14(uint city) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (76);
			stream.writeUByte (14);
			stream.writeUInt(city);
			return stream;
		}
		/// <summary>
		/// The birthday is sent as a plain uint. Nothing here converts or checks it, so the caller
		/// must already hold it in the form the receiver expects.
		/// </summary>
		public static MemoryStream write_76_16(uint birthday) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (76);
			stream.writeUByte (16);
			stream.writeUInt(birthday);
			return stream;
		}
		/// <summary>
		/// Writes the tag byte, then the page as a ushort, which allows pages up to 65535.
		/// </summary>
		public static MemoryStream write_76_21(byte tag,ushort page) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (76);
			stream.writeUByte (21);
			stream.writeUByte(tag);
			stream.writeUShort(page);
			return stream;
		}
		/// <summary>
		/// The content string is written before the list. proto_util.writeLoopString then writes
		/// the picture strings, so an empty list still produces whatever that helper writes for
		/// zero items.
		/// </summary>
		public static MemoryStream write_76_22(string content,List<string> pictures) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (76);
			stream.writeUByte (22);
			stream.writeString(content);
			proto_util.writeLoopString(stream, pictures);
			return stream;
		}
		public static MemoryStream write_76_23(uint momentId) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (76);
			stream.writeUByte (23);
			stream.writeUInt(momentId);
			return stream;
		}
		public static MemoryStream write_76_24(uint momentId) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (76);
			stream.writeUByte (24);
			stream.writeUInt(momentId);
			return stream;
		}
		/// <summary>
		/// Writes the uint momentId, then the content string. write_76_26 uses the same layout,
		/// keyed by a comment id instead.
		/// </summary>
		public static MemoryStream write_76_25(uint momentId,string content) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (76);
			stream.writeUByte (25);
			stream.writeUInt(momentId);
			stream.writeString(content);
			return stream;
		}
		public static MemoryStream write_76_26(uint commentId,string content) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (76);
			stream.writeUByte (26);
			stream.writeUInt(commentId);
			stream.writeString(content);
			return stream;
		}
		public static MemoryStream write_76_27() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (76);
			stream.writeUByte (27);
			return stream;
		}
		public static MemoryStream write_76_28(ulong roleId,ushort page) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (76);
			stream.writeUByte (28);
			stream.writeULong(roleId);
			stream.writeUShort(page);
			return stream;
		}
		public static MemoryStream write_76_29(uint momentId) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (76);
			stream.writeUByte (29);
			stream.writeUInt(momentId);
			return stream;
		}
		/// <summary>
		/// A reason byte sits between the uint momentId and the content string, so this is
		/// write_76_31's layout with one extra byte in the middle.
		/// </summary>
		public static MemoryStream write_76_30(uint momentId,byte reason,string content) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (76);
			stream.writeUByte (30);
			stream.writeUInt(momentId);
			stream.writeUByte(reason);
			stream.writeString(content);
			return stream;
		}
		public static MemoryStream write_76_31(uint momentId,string content) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (76);
			stream.writeUByte (31);
			stream.writeUInt(momentId);
			stream.writeString(content);
			return stream;
		}
		/// <summary>
		/// isFollow is written through writeBool after the ulong role id.
		/// </summary>
		public static MemoryStream write_76_32(ulong roleId,bool isFollow) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (76);
			stream.writeUByte (32);
			stream.writeULong(roleId);
			stream.writeBool(isFollow);
			return stream;
		}
		/// <summary>
		/// Only a ushort page follows the header; no role id is sent, unlike write_76_28.
		/// </summary>
		public static MemoryStream write_76_33(ushort page) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (76);
			stream.writeUByte (33);
			stream.writeUShort(page);
			return stream;
		}
	}
}
