using System.Collections.Generic;
using System.IO;

namespace Proto {
    /// <summary>
    /// Achievement requests: the info, claim one, claim several, raise the medal.
    /// Each writer puts the module byte, then the action byte, then its arguments in order.
    /// </summary>
    public class Module_37 {
		public static MemoryStream write_37_1() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (37);
			stream.writeUByte (1);
			return stream;
		}
		public static MemoryStream write_37_2(ushort id) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (37);
			stream.writeUByte (2);
			stream.writeUShort(id);
			return stream;
		}
		public static MemoryStream write_37_4(List<ushort> list) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (37);
			stream.writeUByte (4);
			proto_util.writeLoopUShort(stream, list);
			return stream;
		}
		public static MemoryStream write_37_11() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (37);
			stream.writeUByte (11);
			return stream;
		}
	}
}
