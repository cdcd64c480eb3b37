using System;
using System.Collections.Generic;
using System.IO;

namespace Proto {
    /// <summary>
    /// Goddess light blessing: each writer returns a new stream holding the module byte 75, the action
    /// byte, then the fields in parameter order.
    /// </summary>
    public class Module_75 {
		public static MemoryStream write_75_3() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (75);
			stream.writeUByte (3);
			return stream;
		}
		public static MemoryStream write_75_4() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (75);
			stream.writeUByte (4);
			return stream;
		}
	}
}
