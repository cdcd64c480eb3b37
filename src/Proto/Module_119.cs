using System.Collections.Generic;
using System.IO;

namespace Proto {
    /// <summary>
    /// Imprint requests: resolve, upgrade, exchange, put on, take off, treasure hunts, draw.
    /// Each writer puts the module byte, then the action byte, then its arguments in order.
    /// </summary>
    public class Module_119 {
		//resolve imprints
		public static MemoryStream write_119_3(List<uint> list) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (119);
			stream.writeUByte (3);
			proto_util.writeLoopUInt(stream, list);
			return stream;
		}
		//upgrade an imprint
		public static MemoryStream write_119_4(uint fsid, byte pos) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (119);
			stream.writeUByte (4);
			stream.writeUInt(fsid);
			stream.writeUByte(pos);
			return stream;
		}
		//exchange for an imprint
		public static MemoryStream write_119_5(uint goodsId) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (119);
			stream.writeUByte (5);
			stream.writeUInt(goodsId);
			return stream;
		}
		//put on an imprint
		public static MemoryStream write_119_6(uint fsid, byte pos, uint id) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (119);
			stream.writeUByte (6);
			stream.writeUInt(fsid);
			stream.writeUByte(pos);
			stream.writeUInt(id);
			return stream;
		}
		//take off an imprint
		public static MemoryStream write_119_7(uint fsid, byte pos) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (119);
			stream.writeUByte (7);
			stream.writeUInt(fsid);
			stream.writeUByte(pos);
			return stream;
		}
		//the treasure hunts
		public static MemoryStream write_119_8() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (119);
			stream.writeUByte (8);
			return stream;
		}
		//draw in a treasure hunt
		public static MemoryStream write_119_9(uint id, uint type) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (119);
			stream.writeUByte (9);
			stream.writeUInt(id);
			stream.writeUInt(type);
			return stream;
		}
	}
}
