using System.Collections.Generic;
using System.IO;

namespace Proto {
    /// <summary>
    /// Pay requests: confirm a charged order, hand in a store receipt.
    /// Each writer puts the module byte, then the action byte, then its arguments in order.
    /// </summary>
    public class Module_45 {
		public static MemoryStream write_45_6(uint money) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (45);
			stream.writeUByte (6);
			stream.writeUInt(money);
			return stream;
		}
		public static MemoryStream write_45_33(uint money, string productId) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (45);
			stream.writeUByte (33);
			stream.writeUInt(money);
			stream.writeString(productId);
			return stream;
		}
		public static MemoryStream write_45_30(string order, uint money) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (45);
			stream.writeUByte (30);
			stream.writeString(order);
			stream.writeUInt(money);
			return stream;
		}
		public static MemoryStream write_45_31(List<string> list) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (45);
			stream.writeUByte (31);
			proto_util.writeLoopString(stream, list);
			return stream;
		}
	}
}
