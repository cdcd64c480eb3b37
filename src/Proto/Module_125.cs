using System.Collections.Generic;
using System.IO;

namespace Proto {
    /// <summary>
    /// Guild monster invade requests.
    /// Each writer puts the module byte, then the action byte, then its arguments in order.
    /// </summary>
    public class Module_125 {
		//state
		public static MemoryStream write_125_1() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (125);
			stream.writeUByte (1);
			return stream;
		}
		//set the open time
		public static MemoryStream write_125_2(ushort openTime) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (125);
			stream.writeUByte (2);
			stream.writeUShort(openTime);
			return stream;
		}
    }
}
