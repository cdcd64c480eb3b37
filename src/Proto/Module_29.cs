using System.Collections.Generic;
using System.IO;

namespace Proto {
    /// <summary>
    /// Gift requests: first pay and VIP pay rewards, pay activities, the daily gifts.
    /// Each writer puts the module byte, then the action byte, then its arguments in order.
    /// </summary>
    public class Module_29 {
		public static MemoryStream write_29_9() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (29);
			stream.writeUByte (9);
			return stream;
		}
		public static MemoryStream write_29_10(byte type) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (29);
			stream.writeUByte (10);
			stream.writeUByte(type);
			return stream;
		}
	}
}
