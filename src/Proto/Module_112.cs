using System;
using System.Collections.Generic;
using System.IO;

namespace Proto {
    /// <summary>
    /// Requests of the star war module (112): the module byte, the action byte, then the arguments.
    /// </summary>
    public class Module_112 {
		//the star war tasks
		public static MemoryStream write_112_2() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (112);
			stream.writeUByte (2);
			return stream;
		}
		//accept a star war task
		public static MemoryStream write_112_4(byte taskId) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (112);
			stream.writeUByte (4);
			stream.writeUByte(taskId);
			return stream;
		}
		//hand in a star war task
		public static MemoryStream write_112_5(byte taskId) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (112);
			stream.writeUByte (5);
			stream.writeUByte(taskId);
			return stream;
		}
    }
}
