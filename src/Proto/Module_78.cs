using System.Collections.Generic;
using System.IO;

namespace Proto {
    /// <summary>
    /// Returned-goods requests: the list, take one back.
    /// Each writer puts the module byte, then the action byte, then its arguments in order.
    /// </summary>
    public class Module_78 {
		public static MemoryStream write_78_3() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (78);
			stream.writeUByte (3);
			return stream;
		}
		public static MemoryStream write_78_4(byte type, byte id) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (78);
			stream.writeUByte (4);
			stream.writeUByte(type);
			stream.writeUByte(id);
			return stream;
		}
	}
}
