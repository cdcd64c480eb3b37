using System.Collections.Generic;
using System.IO;

namespace Proto {
    /// <summary>
    /// Star map requests: the info, hit a star, refresh, buy a map.
    /// Each writer puts the module byte, then the action byte, then its arguments in order.
    /// </summary>
    public class Module_57 {
		public const uint CMD_57_1 = 57 * 256 + 1;
		public const uint CMD_57_2 = 57 * 256 + 2;
		public const uint CMD_57_3 = 57 * 256 + 3;
		public const uint CMD_57_4 = 57 * 256 + 4;
		public static MemoryStream write_57_1() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (57);
			stream.writeUByte (1);
			return stream;
		}
		public static MemoryStream write_57_2(ushort id) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (57);
			stream.writeUByte (2);
			stream.writeUShort(id);
			return stream;
		}
		public static MemoryStream write_57_3() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (57);
			stream.writeUByte (3);
			return stream;
		}
		public static MemoryStream write_57_4() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (57);
			stream.writeUByte (4);
			return stream;
		}
	}
}
