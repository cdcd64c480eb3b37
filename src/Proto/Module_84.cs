using System.Collections.Generic;
using System.IO;

namespace Proto {
    /// <summary>
    /// Fame requests: raise the fame rank.
    /// Each writer puts the module byte, then the action byte, then its arguments in order.
    /// </summary>
    public class Module_84 {
		public const int ID = 84;
		public static MemoryStream write_84_2() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (84);
			stream.writeUByte (2);
			return stream;
		}
	}
}
