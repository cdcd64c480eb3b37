using System.Collections.Generic;
using System.IO;

namespace Proto {
    /// <summary>
    /// Primordial spirit requests: the info, upgrade, the spirit points.
    /// Each writer puts the module byte, then the action byte, then its arguments in order.
    /// </summary>
    public class Module_41 {
		public static MemoryStream write_41_1() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (41);
			stream.writeUByte (1);
			return stream;
		}
		public static MemoryStream write_41_2() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (41);
			stream.writeUByte (2);
			return stream;
		}
		public static MemoryStream write_41_3() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (41);
			stream.writeUByte (3);
			return stream;
		}
	}
}
