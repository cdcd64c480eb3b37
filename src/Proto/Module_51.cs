/*
 * Builds group-51 request streams. Each method writes the group byte 51, a sub-code and any
 * arguments in parameter order into a new MemoryStream, then returns it to the caller, and no
 * state is shared between calls.
 */
using System;
using System.IO;

namespace Proto {
    public class Module_51 {
	    //保存摆摊物品信息
		public static MemoryStream write_51_1(System.Byte id) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (51);
			stream.writeUByte (1);
			stream.writeUByte(id);
			return stream;
		}
		//所有摊位出售
		public static MemoryStream write_51_2() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (51);
			stream.writeUByte (2);
			return stream;
		}
		//修改摆摊选项
		public static MemoryStream write_51_3(System.Boolean isAutoBuy,System.Byte time) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (51);
			stream.writeUByte (3);
			stream.writeBool(isAutoBuy);
			// The flag is written before the one-byte time value, which its Byte type caps at 255.
			stream.writeUByte(time);
			return stream;
		}
		//一键收购
		public static MemoryStream write_51_4() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (51);
			stream.writeUByte (4);
			return stream;
		}
		//取消出售
		public static MemoryStream write_51_5(uint id) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (51);
			stream.writeUByte (5);
			stream.writeUInt(id);
			return stream;
		}
		//修改摆摊选项（出售）
		public static MemoryStream write_51_6(uint id,System.Boolean isAutoBuy) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (51);
			stream.writeUByte (6);
			// This sub-code pairs a uint id with the flag, unlike write_51_3, which pairs the flag
			// with a byte.
			stream.writeUInt(id);
			stream.writeBool(isAutoBuy);
			return stream;
		}
		//取消摆摊
		public static MemoryStream write_51_8() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (51);
			stream.writeUByte (8);
			return stream;
		}
    }
}
