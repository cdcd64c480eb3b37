using System.Collections.Generic;
using System.IO;

namespace Proto {
    /// <summary>
    /// Title requests: the list of owned titles, wear one, take one off.
    /// Each writer puts the module byte, then the action byte, then its arguments in order.
    /// </summary>
    public class Module_42 {
		public static MemoryStream write_42_1() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (42);
			stream.writeUByte (1);
			return stream;
		}
		public static MemoryStream write_42_2(uint titleId) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (42);
			stream.writeUByte (2);
			stream.writeUInt(titleId);
			return stream;
		}
		public static MemoryStream write_42_3(uint titleId) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (42);
			stream.writeUByte (3);
			stream.writeUInt(titleId);
			return stream;
		}
	}
}
