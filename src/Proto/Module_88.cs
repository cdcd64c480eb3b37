using System;
using System.Collections.Generic;
using System.IO;

namespace Proto {
    /// <summary>
    /// Requests of the red tower (castle) module (88): the module byte, the action byte, then the arguments.
    /// </summary>
    public class Module_88 {
		//the red tower state
		public static MemoryStream write_88_1() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (88);
			stream.writeUByte (1);
			return stream;
		}
		//the players in the red tower
		public static MemoryStream write_88_2() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (88);
			stream.writeUByte (2);
			return stream;
		}
		//the red tower task
		public static MemoryStream write_88_3() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (88);
			stream.writeUByte (3);
			return stream;
		}
		//the red tower score
		public static MemoryStream write_88_4() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (88);
			stream.writeUByte (4);
			return stream;
		}
		//take the red tower reward (1 or 2)
		public static MemoryStream write_88_6(byte num) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (88);
			stream.writeUByte (6);
			stream.writeUByte(num);
			return stream;
		}
    }
}
