using System;
using System.Collections.Generic;
using System.IO;

namespace Proto {
    /// <summary>
    /// Rankings: each writer returns a new stream holding the module byte 20, the action byte, then the
    /// fields in parameter order.
    /// </summary>
    public class Module_20 {
		public static MemoryStream write_20_1(ushort type,ushort page) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (20);
			stream.writeUByte (1);
			stream.writeUShort(type);
			stream.writeUShort(page);
			return stream;
		}
	}
}
