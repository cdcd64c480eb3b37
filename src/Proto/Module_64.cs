using System;
using System.IO;

namespace Proto {
    /// <summary>
    /// Challenge-god hall requests: the module byte 64, the action byte, then the fields in
    /// parameter order.
    /// </summary>
    public class Module_64 {
		//层信息（0 为当前层）
		public static MemoryStream write_64_1(ushort layer) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (64);
			stream.writeUByte (1);
			stream.writeUShort (layer);
			return stream;
		}
		//购买挑战次数
		public static MemoryStream write_64_3() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (64);
			stream.writeUByte (3);
			return stream;
		}
    }
}
