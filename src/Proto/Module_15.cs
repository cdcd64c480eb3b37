using System.Collections.Generic;
using System.IO;

namespace Proto {
    /// <summary>
    /// Mall requests: buy, a page's goods, the server's limited-buy log, liveness and its rewards.
    /// Each writer puts the module byte, then the action byte, then its arguments in order.
    /// </summary>
    public class Module_15 {
		public static MemoryStream write_15_1(byte page, uint id, uint num) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (15);
			stream.writeUByte (1);
			stream.writeUByte(page);
			stream.writeUInt(id);
			stream.writeUInt(num);
			return stream;
		}
		public static MemoryStream write_15_2(byte page) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (15);
			stream.writeUByte (2);
			stream.writeUByte(page);
			return stream;
		}
		public static MemoryStream write_15_3(byte page, uint id, uint num, ulong roleId) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (15);
			stream.writeUByte (3);
			stream.writeUByte(page);
			stream.writeUInt(id);
			stream.writeUInt(num);
			stream.writeULong(roleId);
			return stream;
		}
		public static MemoryStream write_15_6() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (15);
			stream.writeUByte (6);
			return stream;
		}
		public static MemoryStream write_15_7() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (15);
			stream.writeUByte (7);
			return stream;
		}
		public static MemoryStream write_15_8(byte id) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (15);
			stream.writeUByte (8);
			stream.writeUByte(id);
			return stream;
		}
	}
}
