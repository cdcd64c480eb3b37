using System.Collections.Generic;
using System.IO;

namespace Proto {
    /// <summary>
    /// Fortune requests: the board, open a card, draw again, the log; the fortune cat's draw.
    /// Each writer puts the module byte, then the action byte, then its arguments in order.
    /// </summary>
    public class Module_79 {
		public static MemoryStream write_79_1() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (79);
			stream.writeUByte (1);
			return stream;
		}
		public static MemoryStream write_79_2(byte pos) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (79);
			stream.writeUByte (2);
			stream.writeUByte(pos);
			return stream;
		}
		public static MemoryStream write_79_3() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (79);
			stream.writeUByte (3);
			return stream;
		}
		public static MemoryStream write_79_4() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (79);
			stream.writeUByte (4);
			return stream;
		}
		public static MemoryStream write_79_5() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (79);
			stream.writeUByte (5);
			return stream;
		}
		public static MemoryStream write_79_6(uint id, byte n) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (79);
			stream.writeUByte (6);
			stream.writeUInt(id);
			stream.writeUByte(n);
			return stream;
		}
	}
}
