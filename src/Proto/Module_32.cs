using System.Collections.Generic;
using System.IO;

namespace Proto {
    /// <summary>
    /// VIP requests: the info, claim a level's reward, claim the daily VIP reward.
    /// Each writer puts the module byte, then the action byte, then its arguments in order.
    /// </summary>
    public class Module_32 {
		public static MemoryStream write_32_1() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (32);
			stream.writeUByte (1);
			return stream;
		}
		public static MemoryStream write_32_2(byte vipLevel) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (32);
			stream.writeUByte (2);
			stream.writeUByte(vipLevel);
			return stream;
		}
		public static MemoryStream write_32_3() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (32);
			stream.writeUByte (3);
			return stream;
		}
	}
}
