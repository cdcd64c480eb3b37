using System;
using System.IO;

namespace Proto {
    /// <summary>
    /// The automatic-kill event: each writer returns a new stream holding the module byte 89, the
    /// action byte, then the fields in parameter order.
    /// </summary>
    public class Module_89 {
		//进入活动
		public static MemoryStream write_89_1() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (89);
			stream.writeUByte (1);
			return stream;
		}
	}
}
