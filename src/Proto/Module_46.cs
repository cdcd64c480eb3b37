using System;
using System.Collections.Generic;
using System.IO;

namespace Proto {
    /// <summary>
    /// Module 46 requests: the module byte 46, the action byte, then the fields in parameter
    /// order.
    /// </summary>
    public class Module_46 {
		public static MemoryStream write_46_2(byte answer) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (46);
			stream.writeUByte (2);
			stream.writeUByte (answer);
			return stream;
		}
    }
}
