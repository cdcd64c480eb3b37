using System;
using System.Collections.Generic;
using System.IO;

namespace Proto {
    /// <summary>
    /// Requests of the contended boss module (60): the module byte, the action byte, then the arguments.
    /// </summary>
    public class Module_60 {
		//the contended bosses
		public static MemoryStream write_60_1() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (60);
			stream.writeUByte (1);
			return stream;
		}
		//take a contended boss reward
		public static MemoryStream write_60_3(byte num) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (60);
			stream.writeUByte (3);
			stream.writeUByte(num);
			return stream;
		}
		//the robots of a contended boss map
		public static MemoryStream write_60_4(uint mapid) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (60);
			stream.writeUByte (4);
			stream.writeUInt(mapid);
			return stream;
		}
		//a contended boss died
		public static MemoryStream write_60_5(uint bossid) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (60);
			stream.writeUByte (5);
			stream.writeUInt(bossid);
			return stream;
		}
    }
}
