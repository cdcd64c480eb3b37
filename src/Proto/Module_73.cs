using System;
using System.IO;

namespace Proto {
    /// <summary>
    /// Caravan (silk road) requests: the module byte 73, the action byte, then the fields in
    /// parameter order; CMD_73_N are the reply codes SilkRoadControl listens on (73 * 256 + N).
    /// </summary>
    public class Module_73 {
		public const int CMD_73_1 = 73 * 256 + 1;
		public const int CMD_73_2 = 73 * 256 + 2;
		public const int CMD_73_3 = 73 * 256 + 3;
		public const int CMD_73_4 = 73 * 256 + 4;
		public const int CMD_73_5 = 73 * 256 + 5;
		public const int CMD_73_6 = 73 * 256 + 6;

		//商队信息
		public static MemoryStream write_73_1(ulong roleId, byte isOpenView) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (73);
			stream.writeUByte (1);
			stream.writeULong (roleId);
			stream.writeUByte (isOpenView);
			return stream;
		}
		//装箱
		public static MemoryStream write_73_2(ulong roleId, byte pos, uint num) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (73);
			stream.writeUByte (2);
			stream.writeULong (roleId);
			stream.writeUByte (pos);
			stream.writeUInt (num);
			return stream;
		}
		//出发
		public static MemoryStream write_73_3() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (73);
			stream.writeUByte (3);
			return stream;
		}
		//求助
		public static MemoryStream write_73_4(ulong roleId, byte pos) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (73);
			stream.writeUByte (4);
			stream.writeULong (roleId);
			stream.writeUByte (pos);
			return stream;
		}
		//开始装箱
		public static MemoryStream write_73_5() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (73);
			stream.writeUByte (5);
			return stream;
		}
    }
}
