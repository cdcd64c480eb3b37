using System.Collections.Generic;
using System.IO;

namespace Proto {
    /// <summary>
    /// Realm level requests: the level info, claim a condition's reward, the tribulation battle won.
    /// Each writer puts the module byte, then the action byte, then its arguments in order.
    /// </summary>
    public class Module_43 {
		public static MemoryStream write_43_1() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (43);
			stream.writeUByte (1);
			return stream;
		}
		public static MemoryStream write_43_3(byte type) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (43);
			stream.writeUByte (3);
			stream.writeUByte(type);
			return stream;
		}
		public static MemoryStream write_43_4(uint mapId) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (43);
			stream.writeUByte (4);
			stream.writeUInt(mapId);
			return stream;
		}
	}
}
