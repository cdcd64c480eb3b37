using System.Collections.Generic;
using System.IO;

namespace Proto {
    /// <summary>
    /// Group-buy requests: the deals, take a reward.
    /// Each writer puts the module byte, then the action byte, then its arguments in order.
    /// </summary>
    public class Module_115 {
		public static MemoryStream write_115_1() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (115);
			stream.writeUByte (1);
			return stream;
		}
		public static MemoryStream write_115_2(uint id) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (115);
			stream.writeUByte (2);
			stream.writeUInt(id);
			return stream;
		}
	}
}
