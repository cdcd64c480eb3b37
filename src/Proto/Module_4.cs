using System;
using System.IO;

namespace Proto {
    /// <summary>
    /// Map: each writer returns a new stream holding the module byte 4, the action byte, then the
    /// fields in parameter order.
    /// </summary>
    public class Module_4 {
		//请求当前所在分线
		public static MemoryStream write_4_32() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (4);
			stream.writeUByte (32);
			return stream;
		}
		//切换到地图的某一分线
		public static MemoryStream write_4_33(uint mapId, uint instance) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (4);
			stream.writeUByte (33);
			stream.writeUInt(mapId);
			stream.writeUInt(instance);
			return stream;
		}
	}
}
