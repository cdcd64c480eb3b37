using System;
using System.IO;

namespace Proto {
    /// <summary>
    /// Gathering: each writer returns a new stream holding the module byte 62, the action byte,
    /// then the fields in parameter order.
    /// </summary>
    public class Module_62 {
		//开始采集
		public static MemoryStream write_62_1(byte type, uint id) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (62);
			stream.writeUByte (1);
			stream.writeUByte(type);
			stream.writeUInt(id);
			return stream;
		}
		//采集完成
		public static MemoryStream write_62_2() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (62);
			stream.writeUByte (2);
			return stream;
		}
		//中断采集
		public static MemoryStream write_62_3() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (62);
			stream.writeUByte (3);
			return stream;
		}
	}
}
