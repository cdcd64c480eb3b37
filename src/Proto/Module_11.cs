using System;
using System.IO;

namespace Proto {
    /// <summary>
    /// System settings: each writer returns a new stream holding the module byte 11, the action
    /// byte, then the fields in parameter order.
    /// </summary>
    public class Module_11 {
		//请求全部系统设置
		public static MemoryStream write_11_1() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (11);
			stream.writeUByte (1);
			return stream;
		}
	}
}
