using System;
using System.Collections.Generic;
using System.IO;

namespace Proto {
    /// <summary>
    /// Requests of the boss handbook module (87): the module byte, the action byte, then the arguments.
    /// </summary>
    public class Module_87 {
		//the boss handbook
		public static MemoryStream write_87_1() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (87);
			stream.writeUByte (1);
			return stream;
		}
		//raise a boss card
		public static MemoryStream write_87_2(uint id) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (87);
			stream.writeUByte (2);
			stream.writeUInt(id);
			return stream;
		}
    }
}
