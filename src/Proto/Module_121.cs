using System.Collections.Generic;
using System.IO;

namespace Proto {
    /// <summary>
    /// Guild personal slay requests.
    /// Each writer puts the module byte, then the action byte, then its arguments in order.
    /// </summary>
    public class Module_121 {
		//info
		public static MemoryStream write_121_1() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (121);
			stream.writeUByte (1);
			return stream;
		}
		//attack
		public static MemoryStream write_121_2(List<PCustomDataType.PKeyValue> list) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (121);
			stream.writeUByte (2);
			PCustomDataType.PKeyValue.writeLoop(stream, list);
			return stream;
		}
		//buy a new time
		public static MemoryStream write_121_3() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (121);
			stream.writeUByte (3);
			return stream;
		}
		//plan
		public static MemoryStream write_121_4() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (121);
			stream.writeUByte (4);
			return stream;
		}
		//receive the boss
		public static MemoryStream write_121_5() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (121);
			stream.writeUByte (5);
			return stream;
		}
		//get a reward
		public static MemoryStream write_121_6(ushort id) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (121);
			stream.writeUByte (6);
			stream.writeUShort(id);
			return stream;
		}
    }
}
