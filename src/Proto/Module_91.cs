using System.IO;

namespace Proto {
    /// <summary>
    /// Requests of the red packet rooms (module 91): the module byte, the action byte, then the arguments.
    /// </summary>
    public class Module_91 {
		//exchange diamonds and ingots
		public static MemoryStream write_91_1(byte type, uint num) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (91);
			stream.writeUByte (1);
			stream.writeUByte(type);
			stream.writeUInt(num);
			return stream;
		}
		//the open rooms
		public static MemoryStream write_91_3() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (91);
			stream.writeUByte (3);
			return stream;
		}
		//join a room (1 the given one, 2 a new one, 3 any)
		public static MemoryStream write_91_4(byte type, ushort roomId) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (91);
			stream.writeUByte (4);
			stream.writeUByte(type);
			stream.writeUShort(roomId);
			return stream;
		}
		//invite to the room
		public static MemoryStream write_91_5(ushort roomId) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (91);
			stream.writeUByte (5);
			stream.writeUShort(roomId);
			return stream;
		}
		//ready (1) or not (0)
		public static MemoryStream write_91_6(byte ready) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (91);
			stream.writeUByte (6);
			stream.writeUByte(ready);
			return stream;
		}
		//give the red packet with its words
		public static MemoryStream write_91_8(string words) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (91);
			stream.writeUByte (8);
			stream.writeString(words);
			return stream;
		}
		//grab the red packet
		public static MemoryStream write_91_11() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (91);
			stream.writeUByte (11);
			return stream;
		}
		//leave the room
		public static MemoryStream write_91_12() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (91);
			stream.writeUByte (12);
			return stream;
		}
		//put a player out of the room
		public static MemoryStream write_91_15(ulong roleId) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (91);
			stream.writeUByte (15);
			stream.writeULong(roleId);
			return stream;
		}
		//start the game
		public static MemoryStream write_91_16() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (91);
			stream.writeUByte (16);
			return stream;
		}
	}
}
