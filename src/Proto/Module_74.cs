using System;
using System.Collections.Generic;
using System.IO;

namespace Proto {
    /// <summary>
    /// Requests of the star maze module (74): the module byte, the action byte, then the arguments.
    /// </summary>
    public class Module_74 {
		//enter the star maze of a level
		public static MemoryStream write_74_1(uint lvl) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (74);
			stream.writeUByte (1);
			stream.writeUInt(lvl);
			return stream;
		}
		//step into a portal
		public static MemoryStream write_74_2(byte pos) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (74);
			stream.writeUByte (2);
			stream.writeUByte(pos);
			return stream;
		}
		//exchange
		public static MemoryStream write_74_3() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (74);
			stream.writeUByte (3);
			return stream;
		}
		//the goods to exchange
		public static MemoryStream write_74_4() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (74);
			stream.writeUByte (4);
			return stream;
		}
		//refresh the exchange
		public static MemoryStream write_74_5() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (74);
			stream.writeUByte (5);
			return stream;
		}
		//the star mazes of the activity
		public static MemoryStream write_74_8() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (74);
			stream.writeUByte (8);
			return stream;
		}
		//sweep the star maze
		public static MemoryStream write_74_10(byte times) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (74);
			stream.writeUByte (10);
			stream.writeUByte(times);
			return stream;
		}
    }
}
