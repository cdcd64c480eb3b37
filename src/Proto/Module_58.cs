using System;
using System.Collections.Generic;
using System.IO;

namespace Proto {
    /// <summary>
    /// Requests of the wild boss module (58): the module byte, the action byte, then the arguments.
    /// </summary>
    public class Module_58 {
		//the wild bosses of a map
		public static MemoryStream write_58_1(uint mapid) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (58);
			stream.writeUByte (1);
			stream.writeUInt(mapid);
			return stream;
		}
		//the wild bosses' states
		public static MemoryStream write_58_4() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (58);
			stream.writeUByte (4);
			return stream;
		}
		//the wild boss icons
		public static MemoryStream write_58_5() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (58);
			stream.writeUByte (5);
			return stream;
		}
		//open a wild boss box
		public static MemoryStream write_58_8(uint boxId) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (58);
			stream.writeUByte (8);
			stream.writeUInt(boxId);
			return stream;
		}
    }
}
