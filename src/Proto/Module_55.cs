/*
 * Builds group-55 request streams: each method fills a new MemoryStream with the group byte 55, a
 * sub-code and any arguments, then returns it. Most requests here carry no arguments; only the
 * page request adds a byte and the purchase request adds a list of ushort ids.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Proto {
    public class Module_55 {
	    //战力提升，神秘商店
		public static MemoryStream write_55_4() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (55);
			stream.writeUByte (4);
			return stream;
		}
		//神秘商店
		public static MemoryStream write_55_5() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (55);
			stream.writeUByte (5);
			return stream;
		}
		//翻页
		public static MemoryStream write_55_6(System.Byte page) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (55);
			stream.writeUByte (6);
			// The page is a Byte, so pages past 255 cannot be requested.
			stream.writeUByte(page);
			return stream;
		}
		//服务器返回商店内容
		public static MemoryStream write_55_7() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (55);
			stream.writeUByte (7);
			return stream;
		}
		//购买
		public static MemoryStream write_55_10(System.Collections.Generic.List<System.UInt16> id) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (55);
			stream.writeUByte (10);
			// The whole id list goes to writeLoopUShort in one call, and that method decides how
			// the count and the elements are laid out.
			stream.writeLoopUShort(id);
			return stream;
		}
		//刷新
		public static MemoryStream write_55_11() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (55);
			stream.writeUByte (11);
			return stream;
		}
		//全服资源
		public static MemoryStream write_55_12() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (55);
			stream.writeUByte (12);
			return stream;
		}
		//商品列表
		public static MemoryStream write_55_13() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (55);
			stream.writeUByte (13);
			return stream;
		}
		//红点推送
		public static MemoryStream write_55_14() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (55);
			stream.writeUByte (14);
			return stream;
		}
		//商城查看红点请求
		public static MemoryStream write_55_16() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (55);
			stream.writeUByte (16);
			return stream;
		}
    }
}
