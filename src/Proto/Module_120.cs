using System.Collections.Generic;
using System.IO;

namespace Proto {
    /// <summary>
    /// Maid requests: the info, train, break through, follow, buy, get.
    /// Each writer puts the module byte, then the action byte, then its arguments in order.
    /// </summary>
    public class Module_120 {
		//the maids
		public static MemoryStream write_120_1() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (120);
			stream.writeUByte (1);
			return stream;
		}
		//train
		public static MemoryStream write_120_2(bool autoBuy) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (120);
			stream.writeUByte (2);
			stream.writeBool(autoBuy);
			return stream;
		}
		//break through
		public static MemoryStream write_120_3(bool autoBuy) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (120);
			stream.writeUByte (3);
			stream.writeBool(autoBuy);
			return stream;
		}
		//follow
		public static MemoryStream write_120_4(uint id) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (120);
			stream.writeUByte (4);
			stream.writeUInt(id);
			return stream;
		}
		//buy
		public static MemoryStream write_120_5() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (120);
			stream.writeUByte (5);
			return stream;
		}
		//get
		public static MemoryStream write_120_6() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (120);
			stream.writeUByte (6);
			return stream;
		}
	}
}
