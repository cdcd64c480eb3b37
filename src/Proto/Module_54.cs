/*
 * Builds group-54 request streams, each a new MemoryStream that starts with the group byte 54 and
 * a sub-code, followed by the arguments in parameter order. Several requests send only a uint
 * packet id, and these differ solely in the sub-code byte.
 */
using System;
using System.IO;

namespace Proto {
    public class Module_54 {
	    //符文红包列表
		public static MemoryStream write_54_1() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (54);
			stream.writeUByte (1);
			return stream;
		}
		//发送红包
		public static MemoryStream write_54_2(System.Byte type,System.UInt32 money,System.Byte packetNum,System.String blessWords) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (54);
			stream.writeUByte (2);
			stream.writeUByte(type);
			stream.writeUInt(money);
			stream.writeUByte(packetNum);
			// The free text goes last, after type, amount and count, and because packetNum is a
			// Byte, counts above 255 cannot be expressed.
			stream.writeString(blessWords);
			return stream;
		}
		//领取
		public static MemoryStream write_54_4(System.UInt32 packetId) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (54);
			stream.writeUByte (4);
			stream.writeUInt(packetId);
			return stream;
		}
		//查看领取详情
		public static MemoryStream write_54_5(System.UInt32 packetId) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (54);
			stream.writeUByte (5);
			stream.writeUInt(packetId);
			return stream;
		}
		//分页
		public static MemoryStream write_54_6(System.UInt32 packetId,System.Byte page) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (54);
			stream.writeUByte (6);
			stream.writeUInt(packetId);
			stream.writeUByte(page);
			return stream;
		}
		public static MemoryStream write_54_7(System.Byte type,System.Byte page) {
			// write_54_7 and write_54_8 write the same pair of bytes, type then page, so sub-code
			// 7 versus 8 is the only difference in the output.
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (54);
			stream.writeUByte (7);
			stream.writeUByte(type);
			stream.writeUByte(page);
			return stream;
		}
		public static MemoryStream write_54_8(System.Byte type,System.Byte page) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (54);
			stream.writeUByte (8);
			stream.writeUByte(type);
			stream.writeUByte(page);
			return stream;
		}
		//领取红包道具
		public static MemoryStream write_54_9(System.UInt32 packetId) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (54);
			stream.writeUByte (9);
			stream.writeUInt(packetId);
			return stream;
		}
		//领取详情祝福语
		public static MemoryStream write_54_11(System.UInt32 packetId,System.String name) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (54);
			stream.writeUByte (11);
			stream.writeUInt(packetId);
			// The packet id comes before the string here, matching the id-first order of the other
			// packet-id requests in this group.
			stream.writeString(name);
			return stream;
		}
    }
}
