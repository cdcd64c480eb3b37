using System.Collections.Generic;
using System.IO;

namespace Proto {
    /// <summary>
    /// Guard sprite requests: the info, activate, equip.
    /// Each writer puts the module byte, then the action byte, then its arguments in order.
    /// </summary>
    public class Module_63 {
		//the guard sprites
		public static MemoryStream write_63_1() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (63);
			stream.writeUByte (1);
			return stream;
		}
		//activate a guard sprite
		public static MemoryStream write_63_2(byte id) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (63);
			stream.writeUByte (2);
			stream.writeUByte(id);
			return stream;
		}
		//equip a guard sprite
		public static MemoryStream write_63_3(byte id) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (63);
			stream.writeUByte (3);
			stream.writeUByte(id);
			return stream;
		}
	}
}
