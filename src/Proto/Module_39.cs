using System.Collections.Generic;
using System.IO;

namespace Proto {
    /// <summary>
    /// Medicine (elixir) requests: the list, upgrade one, upgrade all, purify.
    /// Each writer puts the module byte, then the action byte, then its arguments in order.
    /// </summary>
    public class Module_39 {
		public static MemoryStream write_39_1() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (39);
			stream.writeUByte (1);
			return stream;
		}
		public static MemoryStream write_39_2(byte type) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (39);
			stream.writeUByte (2);
			stream.writeUByte(type);
			return stream;
		}
		public static MemoryStream write_39_3() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (39);
			stream.writeUByte (3);
			return stream;
		}
		public static MemoryStream write_39_4(byte medicineType, byte times, bool isAutoBuy) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (39);
			stream.writeUByte (4);
			stream.writeUByte(medicineType);
			stream.writeUByte(times);
			stream.writeBool(isAutoBuy);
			return stream;
		}
	}
}
