using System.Collections.Generic;
using System.IO;

namespace Proto {
    /// <summary>
    /// Contract requests: the lines, advance a line.
    /// Each writer puts the module byte, then the action byte, then its arguments in order.
    /// </summary>
    public class Module_86 {
		//the contract lines
		public static MemoryStream write_86_1() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (86);
			stream.writeUByte (1);
			return stream;
		}
		//advance a contract line
		public static MemoryStream write_86_2(bool useGoods, byte type, byte lvl) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (86);
			stream.writeUByte (2);
			stream.writeBool(useGoods);
			stream.writeUByte(type);
			stream.writeUByte(lvl);
			return stream;
		}
	}
}
