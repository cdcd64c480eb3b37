using System.Collections.Generic;
using System.IO;

namespace Proto {
    /// <summary>
    /// Spirit requests: the info, train, break through, follow.
    /// Each writer puts the module byte, then the action byte, then its arguments in order.
    /// </summary>
    public class Module_114 {
		//the spirits
		public static MemoryStream write_114_1() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (114);
			stream.writeUByte (1);
			return stream;
		}
		//train
		public static MemoryStream write_114_2(bool autoBuy) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (114);
			stream.writeUByte (2);
			stream.writeBool(autoBuy);
			return stream;
		}
		//break through
		public static MemoryStream write_114_3(bool autoBuy) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (114);
			stream.writeUByte (3);
			stream.writeBool(autoBuy);
			return stream;
		}
		//follow
		public static MemoryStream write_114_4(uint id) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (114);
			stream.writeUByte (4);
			stream.writeUInt(id);
			return stream;
		}
	}
}
