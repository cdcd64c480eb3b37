using System.Collections.Generic;
using System.IO;

namespace Proto {
    /// <summary>
    /// Mystery shop requests: buy a goods of a shop.
    /// Each writer puts the module byte, then the action byte, then its arguments in order.
    /// </summary>
    public class Module_127 {
		public static MemoryStream write_127_2(uint id, uint index) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (127);
			stream.writeUByte (2);
			stream.writeUInt(id);
			stream.writeUInt(index);
			return stream;
		}
	}
}
