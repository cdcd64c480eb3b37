using System.Collections.Generic;
using System.IO;

namespace Proto {
    /// <summary>
    /// Guild slay requests.
    /// Each writer puts the module byte, then the action byte, then its arguments in order.
    /// </summary>
    public class Module_98 {
		//slay info
		public static MemoryStream write_98_2() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (98);
			stream.writeUByte (2);
			return stream;
		}
		//my rank info
		public static MemoryStream write_98_3() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (98);
			stream.writeUByte (3);
			return stream;
		}
		//boss hp
		public static MemoryStream write_98_4() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (98);
			stream.writeUByte (4);
			return stream;
		}
		//buy round times
		public static MemoryStream write_98_5() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (98);
			stream.writeUByte (5);
			return stream;
		}
		//battle info
		public static MemoryStream write_98_6() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (98);
			stream.writeUByte (6);
			return stream;
		}
		//attack
		public static MemoryStream write_98_7(List<PCustomDataType.PKeyValue> list) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (98);
			stream.writeUByte (7);
			PCustomDataType.PKeyValue.writeLoop(stream, list);
			return stream;
		}
		//guild rank page
		public static MemoryStream write_98_9(byte page) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (98);
			stream.writeUByte (9);
			stream.writeUByte(page);
			return stream;
		}
		//strengthen
		public static MemoryStream write_98_10() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (98);
			stream.writeUByte (10);
			return stream;
		}
		//start the battle
		public static MemoryStream write_98_11() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (98);
			stream.writeUByte (11);
			return stream;
		}
		//personal rank page
		public static MemoryStream write_98_12(byte page) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (98);
			stream.writeUByte (12);
			stream.writeUByte(page);
			return stream;
		}
    }
}
