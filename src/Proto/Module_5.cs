/*
 * Builds the client's module 5 goods packets as new MemoryStream objects, one static method per
 * action. The methods share no state and need no call order. Fields use several widths: most ids
 * are uint, but write_5_19 and write_5_27 send a ushort id, and counts are ushort in some methods
 * and byte in write_5_16. Picking the wrong overload width would shift every later field, so each
 * argument type has to match its write call.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto {
    /// <summary>
    /// Goods requests: bag, body, warehouse, store and shop.
    /// Each writer puts the module byte, then the action byte, then its arguments in order.
    /// </summary>
    public class Module_5 {
		public static MemoryStream write_5_1(byte repos) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (5);
			stream.writeUByte (1);
			// repos is one raw byte with no range check.
			stream.writeUByte(repos);
			return stream;
		}
		public static MemoryStream write_5_3(uint id, string name) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (5);
			stream.writeUByte (3);
			// The uint id goes first, then the string name.
			stream.writeUInt(id);
			stream.writeString(name);
			return stream;
		}
		/// <summary>
		/// write_5_4 and write_5_5 have the same uint id and ushort count payload, so only the
		/// action byte tells them apart.
		/// </summary>
		public static MemoryStream write_5_4(uint id, ushort count) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (5);
			stream.writeUByte (4);
			stream.writeUInt(id);
			stream.writeUShort(count);
			return stream;
		}
		public static MemoryStream write_5_5(uint id, ushort count) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (5);
			stream.writeUByte (5);
			stream.writeUInt(id);
			stream.writeUShort(count);
			return stream;
		}
		/// <summary>
		/// The uint id is followed by two single bytes, repos and then set.
		/// </summary>
		public static MemoryStream write_5_6(uint id, byte repos, byte set) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (5);
			stream.writeUByte (6);
			stream.writeUInt(id);
			stream.writeUByte(repos);
			stream.writeUByte(set);
			return stream;
		}
		public static MemoryStream write_5_7(uint id, byte set) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (5);
			stream.writeUByte (7);
			stream.writeUInt(id);
			stream.writeUByte(set);
			return stream;
		}
		public static MemoryStream write_5_8(uint goodsId, ushort num, bool isBind) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (5);
			stream.writeUByte (8);
			stream.writeUInt(goodsId);
			stream.writeUShort(num);
			// isBind is written with writeBool after the ushort num.
			stream.writeBool(isBind);
			return stream;
		}
		/// <summary>
		/// write_5_9 and write_5_11 both send only a storeType byte.
		/// </summary>
		public static MemoryStream write_5_9(byte storeType) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (5);
			stream.writeUByte (9);
			stream.writeUByte(storeType);
			return stream;
		}
		/// <summary>
		/// For example, write_5_10(1, 4, 1001) sends 5, 10, 1, 4, and then 1001 as a uint.
		/// </summary>
		public static MemoryStream write_5_10(byte storeType, byte pos, uint goodsId) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (5);
			stream.writeUByte (10);
			stream.writeUByte(storeType);
			stream.writeUByte(pos);
			stream.writeUInt(goodsId);
			return stream;
		}
		public static MemoryStream write_5_11(byte storeType) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (5);
			stream.writeUByte (11);
			stream.writeUByte(storeType);
			return stream;
		}
		public static MemoryStream write_5_12(uint goodsId, ushort num) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (5);
			stream.writeUByte (12);
			stream.writeUInt(goodsId);
			stream.writeUShort(num);
			return stream;
		}
		/// <summary>
		/// Here count is a byte, unlike the ushort counts in write_5_4, write_5_5 and write_5_32.
		/// </summary>
		public static MemoryStream write_5_16(byte repos, byte count) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (5);
			stream.writeUByte (16);
			stream.writeUByte(repos);
			stream.writeUByte(count);
			return stream;
		}
		public static MemoryStream write_5_17(byte repos) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (5);
			stream.writeUByte (17);
			stream.writeUByte(repos);
			return stream;
		}
		public static MemoryStream write_5_18(byte type) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (5);
			stream.writeUByte (18);
			stream.writeUByte(type);
			return stream;
		}
		/// <summary>
		/// The id is a ushort here, placed before the uint goodsId and the ushort num.
		/// </summary>
		public static MemoryStream write_5_19(ushort id, uint goodsId, ushort num) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (5);
			stream.writeUByte (19);
			stream.writeUShort(id);
			stream.writeUInt(goodsId);
			stream.writeUShort(num);
			return stream;
		}
		/// <summary>
		/// actionType leads the payload, ahead of the uint id and the pos byte.
		/// </summary>
		public static MemoryStream write_5_20(byte actionType, uint id, byte pos) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (5);
			stream.writeUByte (20);
			stream.writeUByte(actionType);
			stream.writeUInt(id);
			stream.writeUByte(pos);
			return stream;
		}
		/// <summary>
		/// write_5_22 and write_5_23 share a single uint id payload.
		/// </summary>
		public static MemoryStream write_5_22(uint id) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (5);
			stream.writeUByte (22);
			stream.writeUInt(id);
			return stream;
		}
		public static MemoryStream write_5_23(uint id) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (5);
			stream.writeUByte (23);
			stream.writeUInt(id);
			return stream;
		}
		public static MemoryStream write_5_25(uint id, List<uint> list) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (5);
			stream.writeUByte (25);
			stream.writeUInt(id);
			// The list is written by proto_util.writeLoopUInt, the same helper used by write_5_30
			// and Module_38.
			proto_util.writeLoopUInt(stream, list);
			return stream;
		}
		public static MemoryStream write_5_26(uint goodsId) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (5);
			stream.writeUByte (26);
			stream.writeUInt(goodsId);
			return stream;
		}
		/// <summary>
		/// This packet uses a ushort id and a ushort num, and then bindFirst as a bool.
		/// </summary>
		public static MemoryStream write_5_27(ushort id, ushort num, bool bindFirst) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (5);
			stream.writeUByte (27);
			stream.writeUShort(id);
			stream.writeUShort(num);
			stream.writeBool(bindFirst);
			return stream;
		}
		public static MemoryStream write_5_30(byte repos, List<uint> list) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (5);
			stream.writeUByte (30);
			// repos precedes the list of uints.
			stream.writeUByte(repos);
			proto_util.writeLoopUInt(stream, list);
			return stream;
		}
		/// <summary>
		/// For example, write_5_31(2, 1, 7) sends 5, 31, 2, 1, and then 7 as a uint.
		/// </summary>
		public static MemoryStream write_5_31(byte repos, byte smeltType, uint id) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (5);
			stream.writeUByte (31);
			stream.writeUByte(repos);
			stream.writeUByte(smeltType);
			stream.writeUInt(id);
			return stream;
		}
		public static MemoryStream write_5_32(byte repos, uint id, ushort count) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (5);
			stream.writeUByte (32);
			stream.writeUByte(repos);
			stream.writeUInt(id);
			// count here is a ushort, written after the byte repos and the uint id.
			stream.writeUShort(count);
			return stream;
		}
	}
}
