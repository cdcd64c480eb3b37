using System.Collections.Generic;
using System.IO;

namespace Proto {
    /// <summary>
    /// Treasure draw requests: draw, the soul chest of the day and its buy, the exchange shop and an exchange.
    /// Each writer puts the module byte, then the action byte, then its arguments in order.
    /// </summary>
    public class Module_33 {
		public static MemoryStream write_33_2(byte type) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (33);
			stream.writeUByte (2);
			stream.writeUByte(type);
			return stream;
		}
		public static MemoryStream write_33_3() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (33);
			stream.writeUByte (3);
			return stream;
		}
		public static MemoryStream write_33_4() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (33);
			stream.writeUByte (4);
			return stream;
		}
		public static MemoryStream write_33_7() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (33);
			stream.writeUByte (7);
			return stream;
		}
		public static MemoryStream write_33_8(uint id, uint goodsId) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (33);
			stream.writeUByte (8);
			stream.writeUInt(id);
			stream.writeUInt(goodsId);
			return stream;
		}
	}
}
