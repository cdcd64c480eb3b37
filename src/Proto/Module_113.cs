using System.Collections.Generic;
using System.IO;

namespace Proto {
    /// <summary>
    /// Guild siege requests.
    /// Each writer puts the module byte, then the action byte, then its arguments in order.
    /// </summary>
    public class Module_113 {
		//activity state
		public static MemoryStream write_113_1() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (113);
			stream.writeUByte (1);
			return stream;
		}
		//commit rank list
		public static MemoryStream write_113_2() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (113);
			stream.writeUByte (2);
			return stream;
		}
		//commit
		public static MemoryStream write_113_3(uint num) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (113);
			stream.writeUByte (3);
			stream.writeUInt(num);
			return stream;
		}
		//all the cities' info
		public static MemoryStream write_113_4() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (113);
			stream.writeUByte (4);
			return stream;
		}
		//ask a guild for union
		public static MemoryStream write_113_5(uint guildId) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (113);
			stream.writeUByte (5);
			stream.writeUInt(guildId);
			return stream;
		}
		//get the materials
		public static MemoryStream write_113_8() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (113);
			stream.writeUByte (8);
			return stream;
		}
    }
}
