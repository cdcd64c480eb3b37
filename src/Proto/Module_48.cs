using System;
using System.Collections.Generic;
using System.IO;

namespace Proto {
    /// <summary>
    /// Requests of the growth task module (48): the module byte, the action byte, then the arguments.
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
	}
}
