/*
 * Builds gift and activity requests for module 29. Every method allocates a new MemoryStream,
 * writes 29 and its action code, appends zero, one or two arguments in parameter order, and
 * returns the stream for the caller to send. Ids are written as uint, ushort or byte depending on
 * the action, so a caller must pass the width that action expects. The action codes run from 3 to
 * 94 with gaps.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto {
    /// <summary>
    /// Gift requests: the sign-in, codes, the download and login gifts, first pay and VIP pay rewards,
    /// pay activities, the daily gifts.
    /// Each writer puts the module byte, then the action byte, then its arguments in order.
    /// </summary>
    public class Module_29 {
		//the month's sign-in
		public static MemoryStream write_29_3() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (29);
			stream.writeUByte (3);
			return stream;
		}
		//take today's sign-in reward
		public static MemoryStream write_29_4() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (29);
			stream.writeUByte (4);
			return stream;
		}
		//use an activation code: its kind (1 a gift code) and the code
		public static MemoryStream write_29_5(byte type, string code) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (29);
			stream.writeUByte (5);
			stream.writeUByte(type);
			stream.writeString(code);
			return stream;
		}
		//take the download gift
		public static MemoryStream write_29_6(uint id) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (29);
			stream.writeUByte (6);
			stream.writeUInt(id);
			return stream;
		}
		//the login days' gifts
		public static MemoryStream write_29_7() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (29);
			stream.writeUByte (7);
			return stream;
		}
		//take the login gift
		public static MemoryStream write_29_8(uint id) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (29);
			stream.writeUByte (8);
			stream.writeUInt(id);
			return stream;
		}
		/// <summary>
		/// Action 9 carries only the header. Actions 3, 4, 7, 11, 14, 30, 51, 68, 72, 73, 76, 85,
		/// 91 and 93 are header-only too.
		/// </summary>
		public static MemoryStream write_29_9() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (29);
			stream.writeUByte (9);
			return stream;
		}
		/// <summary>
		/// The payload is one byte argument; actions 37 and 71 use the same single type-byte
		/// layout.
		/// </summary>
		public static MemoryStream write_29_10(byte type) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (29);
			stream.writeUByte (10);
			stream.writeUByte(type);
			return stream;
		}
		public static MemoryStream write_29_11() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (29);
			stream.writeUByte (11);
			return stream;
		}
		/// <summary>
		/// The id is a ushort here, unlike the uint ids of actions 6 and 8, so values above 65535
		/// cannot be sent. Actions 13, 64, 77, 78, 79 and 86 use the same ushort layout.
		/// </summary>
		public static MemoryStream write_29_12(ushort id) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (29);
			stream.writeUByte (12);
			stream.writeUShort(id);
			return stream;
		}
		public static MemoryStream write_29_13(ushort id) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (29);
			stream.writeUByte (13);
			stream.writeUShort(id);
			return stream;
		}
		public static MemoryStream write_29_14() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (29);
			stream.writeUByte (14);
			return stream;
		}
		/// <summary>
		/// id comes first, then index, so write_29_16(100, 2) carries 29, 16, the uint 100, then
		/// the byte 2.
		/// </summary>
		public static MemoryStream write_29_16(uint id, byte index) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (29);
			stream.writeUByte (16);
			stream.writeUInt(id);
			stream.writeUByte(index);
			return stream;
		}
		public static MemoryStream write_29_30() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (29);
			stream.writeUByte (30);
			return stream;
		}
		/// <summary>
		/// Same id-then-index order as write_29_16, but index here is a full uint rather than a
		/// byte.
		/// </summary>
		public static MemoryStream write_29_32(uint id, uint index) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (29);
			stream.writeUByte (32);
			stream.writeUInt(id);
			stream.writeUInt(index);
			return stream;
		}
		//a lucky roulette draw: the activity and the spins (1 or 10)
		public static MemoryStream write_29_36(uint id, byte times) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (29);
			stream.writeUByte (36);
			stream.writeUInt(id);
			stream.writeUByte(times);
			return stream;
		}
		public static MemoryStream write_29_37(byte type) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (29);
			stream.writeUByte (37);
			stream.writeUByte(type);
			return stream;
		}
		public static MemoryStream write_29_51() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (29);
			stream.writeUByte (51);
			return stream;
		}
		/// <summary>
		/// Same ushort id layout as write_29_12; only the action code 64 differs.
		/// </summary>
		public static MemoryStream write_29_64(ushort id) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (29);
			stream.writeUByte (64);
			stream.writeUShort(id);
			return stream;
		}
		/// <summary>
		/// days goes out as a single byte through writeUByte, which limits it to 0–255.
		/// </summary>
		public static MemoryStream write_29_66(byte days) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (29);
			stream.writeUByte (66);
			stream.writeUByte(days);
			return stream;
		}
		public static MemoryStream write_29_68() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (29);
			stream.writeUByte (68);
			return stream;
		}
		/// <summary>
		/// id precedes price, both uints, so write_29_69(4, 300) yields 29, 69, 4, 300 in that
		/// order.
		/// </summary>
		public static MemoryStream write_29_69(uint id, uint price) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (29);
			stream.writeUByte (69);
			stream.writeUInt(id);
			stream.writeUInt(price);
			return stream;
		}
		public static MemoryStream write_29_70(uint id) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (29);
			stream.writeUByte (70);
			stream.writeUInt(id);
			return stream;
		}
		public static MemoryStream write_29_71(byte type) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (29);
			stream.writeUByte (71);
			stream.writeUByte(type);
			return stream;
		}
		public static MemoryStream write_29_72() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (29);
			stream.writeUByte (72);
			return stream;
		}
		//血月任务信息
		public static MemoryStream write_29_73() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (29);
			stream.writeUByte (73);
			return stream;
		}
		//血月任务领奖
		public static MemoryStream write_29_74(byte id) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (29);
			stream.writeUByte (74);
			stream.writeUByte (id);
			return stream;
		}
		public static MemoryStream write_29_76() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (29);
			stream.writeUByte (76);
			return stream;
		}
		public static MemoryStream write_29_77(ushort id) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (29);
			stream.writeUByte (77);
			stream.writeUShort(id);
			return stream;
		}
		public static MemoryStream write_29_78(ushort id) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (29);
			stream.writeUByte (78);
			stream.writeUShort(id);
			return stream;
		}
		public static MemoryStream write_29_79(ushort id) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (29);
			stream.writeUByte (79);
			stream.writeUShort(id);
			return stream;
		}
		/// <summary>
		/// Two ushorts are written, id then day, so write_29_80(3, 7) sends 29, 80, the ushort 3,
		/// then the ushort 7.
		/// </summary>
		public static MemoryStream write_29_80(ushort id, ushort day) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (29);
			stream.writeUByte (80);
			stream.writeUShort(id);
			stream.writeUShort(day);
			return stream;
		}
		public static MemoryStream write_29_85() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (29);
			stream.writeUByte (85);
			return stream;
		}
		/// <summary>
		/// Same single-ushort layout; 86 is the last action in this module to use a ushort id.
		/// </summary>
		public static MemoryStream write_29_86(ushort id) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (29);
			stream.writeUByte (86);
			stream.writeUShort(id);
			return stream;
		}
		public static MemoryStream write_29_91() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (29);
			stream.writeUByte (91);
			return stream;
		}
		/// <summary>
		/// A single uint id, the same layout as actions 6, 8 and 70.
		/// </summary>
		public static MemoryStream write_29_92(uint id) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (29);
			stream.writeUByte (92);
			stream.writeUInt(id);
			return stream;
		}
		public static MemoryStream write_29_93() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (29);
			stream.writeUByte (93);
			return stream;
		}
		/// <summary>
		/// Same layout as write_29_16, a uint id followed by a byte index, under action 94.
		/// </summary>
		public static MemoryStream write_29_94(uint id, byte index) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (29);
			stream.writeUByte (94);
			stream.writeUInt(id);
			stream.writeUByte(index);
			return stream;
		}
	}
}
