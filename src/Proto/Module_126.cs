using System;
using System.Collections.Generic;
using System.IO;

namespace Proto {
    /// <summary>
    /// Requests of the battlefield (memory stream) module (126): the module byte, the action byte, then the arguments.
    /// </summary>
    public class Module_126 {
		//whether the battlefield was passed
		public static MemoryStream write_126_2() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (126);
			stream.writeUByte (2);
			return stream;
		}
		//enter the battlefield
		public static MemoryStream write_126_4() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (126);
			stream.writeUByte (4);
			return stream;
		}
    }
}
