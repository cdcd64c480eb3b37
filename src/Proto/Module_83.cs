using System;
using System.Collections.Generic;
using System.IO;

namespace Proto {
    /// <summary>
    /// Meditation: each writer returns a new stream holding the module byte 83, the action byte, then the
    /// fields in parameter order.
    /// </summary>
    public class Module_83 {
		public static MemoryStream write_83_1() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (83);
			stream.writeUByte (1);
			return stream;
		}
		public static MemoryStream write_83_2() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (83);
			stream.writeUByte (2);
			return stream;
		}
		public static MemoryStream write_83_3() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (83);
			stream.writeUByte (3);
			return stream;
		}
		public static MemoryStream write_83_4(byte type) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (83);
			stream.writeUByte (4);
			stream.writeUByte(type);
			return stream;
		}
	}
}
