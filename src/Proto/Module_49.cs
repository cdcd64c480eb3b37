using System;
using System.Collections.Generic;
using System.IO;

namespace Proto {
    /// <summary>
    /// Requests of the team copy module (49): the module byte, the action byte, then the arguments.
    /// </summary>
    public class Module_49 {
		//the team copies
		public static MemoryStream write_49_1() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (49);
			stream.writeUByte (1);
			return stream;
		}
		//match for a team copy (type 2 hook)
		public static MemoryStream write_49_2(byte type, uint mapId) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (49);
			stream.writeUByte (2);
			stream.writeUByte(type);
			stream.writeUInt(mapId);
			return stream;
		}
		//cancel the match
		public static MemoryStream write_49_3() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (49);
			stream.writeUByte (3);
			return stream;
		}
		//the first team to clear a copy
		public static MemoryStream write_49_11(uint mapId) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (49);
			stream.writeUByte (11);
			stream.writeUInt(mapId);
			return stream;
		}
		//praise a member
		public static MemoryStream write_49_15(ulong playerId) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (49);
			stream.writeUByte (15);
			stream.writeULong(playerId);
			return stream;
		}
		//the praises got
		public static MemoryStream write_49_16() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (49);
			stream.writeUByte (16);
			return stream;
		}
		//the team copy's result
		public static MemoryStream write_49_20(byte type) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (49);
			stream.writeUByte (20);
			stream.writeUByte(type);
			return stream;
		}
		//the members' damage
		public static MemoryStream write_49_21(List<PCustomDataType.PMemberDamage> list) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (49);
			stream.writeUByte (21);
			PCustomDataType.PMemberDamage.writeLoop(stream, list);
			return stream;
		}
		//enter a team copy
		public static MemoryStream write_49_22(uint mapId) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (49);
			stream.writeUByte (22);
			stream.writeUInt(mapId);
			return stream;
		}
		//accept the team task
		public static MemoryStream write_49_24() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (49);
			stream.writeUByte (24);
			return stream;
		}
		//take the team task reward
		public static MemoryStream write_49_28() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (49);
			stream.writeUByte (28);
			return stream;
		}
    }
}
