/*
 * Builds group-53 request streams: a new MemoryStream with the group byte 53, a sub-code and, for
 * sub-code 3 only, a ushort id.
 */
using System;
using System.IO;

namespace Proto {
    public class Module_53 {
	    //查看公告栏
		public static MemoryStream write_53_0() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (53);
			// Sub-code 0 is a valid code here, and this request carries only the two header bytes.
			stream.writeUByte (0);
			return stream;
		}
		//公告栏红点推送
		public static MemoryStream write_53_1() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (53);
			stream.writeUByte (1);
			return stream;
		}
		//发布公告
		public static MemoryStream write_53_3(System.UInt16 id) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (53);
			stream.writeUByte (3);
			stream.writeUShort(id);
			return stream;
		}
    }
}
