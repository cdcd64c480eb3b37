using System;
using System.IO;

namespace Proto {
    /// <summary>
    /// Requests of the world boss module (22): the module byte, the action byte, then the arguments.
    /// </summary>
    public class Module_22 {
		//今日世界boss信息
		public static MemoryStream write_22_1() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (22);
			stream.writeUByte (1);
			return stream;
		}
		//进入世界boss场景
		public static MemoryStream write_22_2() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (22);
			stream.writeUByte (2);
			return stream;
		}
		//伤害排行
		public static MemoryStream write_22_3() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (22);
			stream.writeUByte (3);
			return stream;
		}
		//鼓舞: 1 diamonds, 2 gold
		public static MemoryStream write_22_6(byte type) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (22);
			stream.writeUByte (6);
			stream.writeUByte(type);
			return stream;
		}
    }
}
