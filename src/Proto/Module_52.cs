/*
 * Builds group-52 request streams, each a new MemoryStream holding the group byte 52, a sub-code
 * byte and the arguments in parameter order. Calls are independent and share no state.
 */
using System;
using System.IO;

namespace Proto {
    public class Module_52 {
	    //对聊
		public static MemoryStream write_52_3(System.UInt64 roleId,System.Boolean useGoods,System.Byte type,System.String words) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (52);
			stream.writeUByte (3);
			stream.writeULong(roleId);
			stream.writeBool(useGoods);
			stream.writeUByte(type);
			// The text is written last, after the 64-bit role id, the flag and the one-byte type,
			// and any length or encoding handling is left to writeString.
			stream.writeString(words);
			return stream;
		}
		//训练师详情
		public static MemoryStream write_52_4(System.UInt64 roleId) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (52);
			stream.writeUByte (4);
			stream.writeULong(roleId);
			return stream;
		}
		//训练师列表
		public static MemoryStream write_52_6() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (52);
			stream.writeUByte (6);
			return stream;
		}
		//交换训练师属相
		public static MemoryStream write_52_7() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (52);
			stream.writeUByte (7);
			return stream;
		}
		//领取交换属相选项
		public static MemoryStream write_52_8() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (52);
			stream.writeUByte (8);
			return stream;
		}
		//修炼
		public static MemoryStream write_52_10(uint effectId,uint goodsId) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (52);
			stream.writeUByte (10);
			stream.writeUInt(effectId);
			// Effect id comes before goods id, and both are uint, so the compiler will not catch
			// them being swapped at a call site.
			stream.writeUInt(goodsId);
			return stream;
		}
		//跳转训练师
		public static MemoryStream write_52_11(System.Byte type,System.Byte page) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (52);
			stream.writeUByte (11);
			stream.writeUByte(type);
			stream.writeUByte(page);
			return stream;
		}
    }
}
