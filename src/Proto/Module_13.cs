using System.IO;

namespace Proto {
    /// <summary>
    /// Skill requests. Each writer puts the module byte, then the action byte, then its
    /// arguments in order.
    /// </summary>
    public class Module_13 {
		//吸血
		public static MemoryStream write_13_15(byte type, ulong rid, ulong addHp) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (13);
			stream.writeUByte (15);
			stream.writeUByte(type);
			stream.writeULong(rid);
			stream.writeULong(addHp);
			return stream;
		}
		//购买修炼点
		public static MemoryStream write_13_24(uint count) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (13);
			stream.writeUByte (24);
			stream.writeUInt(count);
			return stream;
		}
	}
}
