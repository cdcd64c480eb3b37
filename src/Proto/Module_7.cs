using System;
using System.IO;

namespace Proto {
    /// <summary>
    /// Adventure (expedition): each writer returns a new stream holding the module byte 7, the
    /// action byte, then the fields in parameter order.
    /// </summary>
    public class Module_7 {
		//历练场信息
		public static MemoryStream write_7_1() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (7);
			stream.writeUByte (1);
			return stream;
		}
		//重置
		public static MemoryStream write_7_2() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (7);
			stream.writeUByte (2);
			return stream;
		}
		//挑战关卡
		public static MemoryStream write_7_3(uint adventureId) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (7);
			stream.writeUByte (3);
			stream.writeUInt(adventureId);
			return stream;
		}
		//挑战结果(1 胜 0 负), 剩余血量
		public static MemoryStream write_7_4(uint adventureId, byte result, uint hp) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (7);
			stream.writeUByte (4);
			stream.writeUInt(adventureId);
			stream.writeUByte(result);
			stream.writeUInt(hp);
			return stream;
		}
		//领取宝箱
		public static MemoryStream write_7_5(uint adventureId) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (7);
			stream.writeUByte (5);
			stream.writeUInt(adventureId);
			return stream;
		}
		//扫荡(0 当前关卡 1 剩余全部)
		public static MemoryStream write_7_6(byte type) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (7);
			stream.writeUByte (6);
			stream.writeUByte(type);
			return stream;
		}
	}
}
