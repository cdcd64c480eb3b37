/*
 * Builds the requests for module 71 through independent static writers. Each one makes a new
 * MemoryStream, writes 71 and the action byte, and appends its arguments in parameter-list order:
 * bytes with writeUByte, ids and prices with writeUInt, and text with writeString. The receiver
 * reads fields by position, so reordering parameters or changing a type changes the layout. No
 * state is kept between calls.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto {
    /// <summary>
    /// Auction house requests: the goods on sale, my stall, sell, buy, watch, the trade log, take off, search, sell again, the filters, the goods ids that can be sold, the buy limit, the password.
    /// Each writer puts the module byte, then the action byte, then its arguments in order.
    /// </summary>
    public class Module_71 {
		/// <summary>
		/// Six single-byte filter fields follow the header in a fixed order, from tag through page.
		/// Each field's type limits it to 0 to 255.
		/// </summary>
		public static MemoryStream write_71_1(byte tag, byte type, byte subType, byte screening, byte order, byte page) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (71);
			stream.writeUByte (1);
			stream.writeUByte(tag);
			stream.writeUByte(type);
			stream.writeUByte(subType);
			stream.writeUByte(screening);
			stream.writeUByte(order);
			stream.writeUByte(page);
			return stream;
		}
		public static MemoryStream write_71_2() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (71);
			stream.writeUByte (2);
			return stream;
		}
		public static MemoryStream write_71_3(uint goodsId) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (71);
			stream.writeUByte (3);
			stream.writeUInt(goodsId);
			return stream;
		}
		/// <summary>
		/// After the header come the repos byte, then the id and the price as uints, then the psw
		/// string, which always goes last after every fixed-width field.
		/// </summary>
		public static MemoryStream write_71_4(byte repos, uint id, uint price, string psw) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (71);
			stream.writeUByte (4);
			stream.writeUByte(repos);
			stream.writeUInt(id);
			stream.writeUInt(price);
			stream.writeString(psw);
			return stream;
		}
		/// <summary>
		/// Same layout as write_71_4 without the repos byte and the price: the uint itemId, then
		/// psw.
		/// </summary>
		public static MemoryStream write_71_5(uint itemId, string psw) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (71);
			stream.writeUByte (5);
			stream.writeUInt(itemId);
			stream.writeString(psw);
			return stream;
		}
		/// <summary>
		/// The uint itemId is written before the type byte. This is the reverse of write_71_11,
		/// where the tag byte comes first.
		/// </summary>
		public static MemoryStream write_71_6(uint itemId, byte type) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (71);
			stream.writeUByte (6);
			stream.writeUInt(itemId);
			stream.writeUByte(type);
			return stream;
		}
		public static MemoryStream write_71_7() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (71);
			stream.writeUByte (7);
			return stream;
		}
		public static MemoryStream write_71_8() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (71);
			stream.writeUByte (8);
			return stream;
		}
		public static MemoryStream write_71_9() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (71);
			stream.writeUByte (9);
			return stream;
		}
		public static MemoryStream write_71_10(uint id) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (71);
			stream.writeUByte (10);
			stream.writeUInt(id);
			return stream;
		}
		public static MemoryStream write_71_11(byte tag, uint goodsId) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (71);
			stream.writeUByte (11);
			stream.writeUByte(tag);
			stream.writeUInt(goodsId);
			return stream;
		}
		/// <summary>
		/// Takes the same id, price and psw as write_71_4, in the same order, but without the
		/// leading repos byte.
		/// </summary>
		public static MemoryStream write_71_12(uint id, uint price, string psw) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (71);
			stream.writeUByte (12);
			stream.writeUInt(id);
			stream.writeUInt(price);
			stream.writeString(psw);
			return stream;
		}
		public static MemoryStream write_71_20() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (71);
			stream.writeUByte (20);
			return stream;
		}
		public static MemoryStream write_71_21() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (71);
			stream.writeUByte (21);
			return stream;
		}
		public static MemoryStream write_71_22() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (71);
			stream.writeUByte (22);
			return stream;
		}
		public static MemoryStream write_71_30() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (71);
			stream.writeUByte (30);
			return stream;
		}
		/// <summary>
		/// Writes two strings with writeString, psw first and then psw2, in argument order.
		/// </summary>
		public static MemoryStream write_71_31(string psw, string psw2) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (71);
			stream.writeUByte (31);
			stream.writeString(psw);
			stream.writeString(psw2);
			return stream;
		}
		public static MemoryStream write_71_32(string psw) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (71);
			stream.writeUByte (32);
			stream.writeString(psw);
			return stream;
		}
		/// <summary>
		/// Writes three strings in order: old, then psw, then psw2. Only their position tells the
		/// receiver which is which.
		/// </summary>
		public static MemoryStream write_71_33(string old, string psw, string psw2) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (71);
			stream.writeUByte (33);
			stream.writeString(old);
			stream.writeString(psw);
			stream.writeString(psw2);
			return stream;
		}
	}
}
