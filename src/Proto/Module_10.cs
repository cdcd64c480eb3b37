/*
 * Builds chat requests as byte streams. Every writer makes its own stream, so calls share no
 * state, and the caller owns the returned stream.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Proto {
    /// <summary>
    /// Chat: each writer returns a new stream holding the module byte 10, the action byte, then the fields
    /// in parameter order.
    /// </summary>
    public class Module_10 {
		/// <summary>
		/// The body is chatType, roleId, content, soundId, then soundLen. The receiver reads fields
		/// by position, so this order must match it exactly.
		/// </summary>
		public static MemoryStream write_10_1(byte chatType,ulong roleId,string content,string soundId,byte soundLen) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (10);
			stream.writeUByte (1);
			stream.writeUByte(chatType);
			stream.writeULong(roleId);
			stream.writeString(content);
			stream.writeString(soundId);
			stream.writeUByte(soundLen);
			return stream;
		}
		/// <summary>
		/// goodsId comes before chatType here, the reverse of write_10_1, where the type leads.
		/// </summary>
		public static MemoryStream write_10_4(uint goodsId,byte chatType) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (10);
			stream.writeUByte (4);
			stream.writeUInt(goodsId);
			stream.writeUByte(chatType);
			return stream;
		}
		public static MemoryStream write_10_8(byte type,string content) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (10);
			stream.writeUByte (8);
			stream.writeUByte(type);
			stream.writeString(content);
			return stream;
		}
		/// <summary>
		/// The body is only the roleId.
		/// </summary>
		public static MemoryStream write_10_10(ulong roleId) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (10);
			stream.writeUByte (10);
			stream.writeULong(roleId);
			return stream;
		}
		/// <summary>
		/// Carries no body, just the two header bytes.
		/// </summary>
		public static MemoryStream write_10_22() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (10);
			stream.writeUByte (22);
			return stream;
		}
		public static MemoryStream write_10_31(ulong roleId,string content) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (10);
			stream.writeUByte (31);
			stream.writeULong(roleId);
			stream.writeString(content);
			return stream;
		}
		/// <summary>
		/// The body order is roleId, then the type byte, then the uint id.
		/// </summary>
		public static MemoryStream write_10_52(ulong roleId,byte type,uint id) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (10);
			stream.writeUByte (52);
			stream.writeULong(roleId);
			stream.writeUByte(type);
			stream.writeUInt(id);
			return stream;
		}
		/// <summary>
		/// Like write_10_22, this sends only the module and action bytes.
		/// </summary>
		public static MemoryStream write_10_56() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (10);
			stream.writeUByte (56);
			return stream;
		}
	}
}
