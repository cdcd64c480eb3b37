using System;
using System.Collections.Generic;
using System.IO;

namespace Proto {
    /// <summary>
    /// Requests of the daily and growth goal module (48): the module byte, the action byte, then the arguments.
    /// </summary>
    public class Module_48 {
		//the growth tasks
		public static MemoryStream write_48_1() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (48);
			stream.writeUByte (1);
			return stream;
		}
		//claim a growth task's reward
		public static MemoryStream write_48_3(uint id) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (48);
			stream.writeUByte (3);
			stream.writeUInt(id);
			return stream;
		}
		//the daily goals
		public static MemoryStream write_48_4() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (48);
			stream.writeUByte (4);
			return stream;
		}
		//claim a daily goal's reward
		public static MemoryStream write_48_5(byte id) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (48);
			stream.writeUByte (5);
			stream.writeUByte(id);
			return stream;
		}
		//buy back the missed exp: 1 with gold, 2 with diamonds
		public static MemoryStream write_48_6(byte type) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (48);
			stream.writeUByte (6);
			stream.writeUByte(type);
			return stream;
		}
	}
}
