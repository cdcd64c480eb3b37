/*
 * Builds module 81 requests through stateless static writers. Each one fills a new MemoryStream
 * with 81, the action byte and its arguments in parameter order. Repository selectors are bytes,
 * soul and item ids are uints, a slot position is a ushort, and a list of ids goes through
 * proto_util.writeLoopUInt. The receiver reads by position, so the pairing of each repos byte with
 * the id after it is part of the format.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto {
    /// <summary>
    /// Soul (命魂) requests: info, move, eat, one-key eat, hunt, exchange, one-key hunt, catch, combine, batch eat.
    /// Each writer puts the module byte, then the action byte, then its arguments in order.
    /// </summary>
    public class Module_81 {
		public static MemoryStream write_81_1(byte repos) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (81);
			stream.writeUByte (1);
			stream.writeUByte(repos);
			return stream;
		}
		/// <summary>
		/// The source comes first (fromRepos, then the uint id), followed by the destination
		/// (toRepos, then the ushort pos).
		/// </summary>
		public static MemoryStream write_81_3(byte fromRepos, uint id, byte toRepos, ushort pos) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (81);
			stream.writeUByte (3);
			stream.writeUByte(fromRepos);
			stream.writeUInt(id);
			stream.writeUByte(toRepos);
			stream.writeUShort(pos);
			return stream;
		}
		/// <summary>
		/// Writes two repos-and-id pairs, A then B. write_81_14 sends the same layout under its own
		/// action byte.
		/// </summary>
		public static MemoryStream write_81_4(byte reposA, uint ida, byte reposB, uint idb) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (81);
			stream.writeUByte (4);
			stream.writeUByte(reposA);
			stream.writeUInt(ida);
			stream.writeUByte(reposB);
			stream.writeUInt(idb);
			return stream;
		}
		public static MemoryStream write_81_5(byte repos, uint id, byte autoEatType) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (81);
			stream.writeUByte (5);
			stream.writeUByte(repos);
			stream.writeUInt(id);
			stream.writeUByte(autoEatType);
			return stream;
		}
		public static MemoryStream write_81_6() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (81);
			stream.writeUByte (6);
			return stream;
		}
		public static MemoryStream write_81_7(uint soulId) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (81);
			stream.writeUByte (7);
			stream.writeUInt(soulId);
			return stream;
		}
		/// <summary>
		/// autoEatType is a single byte, just as in write_81_5, where it follows the id.
		/// </summary>
		public static MemoryStream write_81_11(byte autoEatType) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (81);
			stream.writeUByte (11);
			stream.writeUByte(autoEatType);
			return stream;
		}
		public static MemoryStream write_81_12() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (81);
			stream.writeUByte (12);
			return stream;
		}
		public static MemoryStream write_81_14(byte reposA, uint ida, byte reposB, uint idb) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (81);
			stream.writeUByte (14);
			stream.writeUByte(reposA);
			stream.writeUInt(ida);
			stream.writeUByte(reposB);
			stream.writeUInt(idb);
			return stream;
		}
		/// <summary>
		/// The repos byte and the uint id come first. The list of uints follows through
		/// proto_util.writeLoopUInt, after all fixed fields.
		/// </summary>
		public static MemoryStream write_81_15(byte repos, uint id, List<uint> list) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (81);
			stream.writeUByte (15);
			stream.writeUByte(repos);
			stream.writeUInt(id);
			proto_util.writeLoopUInt(stream, list);
			return stream;
		}
	}
}
