using System.Collections.Generic;
using System.IO;

namespace Proto {
    /// <summary>
    /// Fight spirit requests: the info, work, choose, train, train up, revive.
    /// Each writer puts the module byte, then the action byte, then its arguments in order.
    /// </summary>
    public class Module_108 {
		//the fight spirits
		public static MemoryStream write_108_1() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (108);
			stream.writeUByte (1);
			return stream;
		}
		//work
		public static MemoryStream write_108_3(byte type) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (108);
			stream.writeUByte (3);
			stream.writeUByte(type);
			return stream;
		}
		//choose a fight spirit
		public static MemoryStream write_108_4(uint fsId) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (108);
			stream.writeUByte (4);
			stream.writeUInt(fsId);
			return stream;
		}
		//train a fight spirit
		public static MemoryStream write_108_5(uint fsid, bool isAutoBuy, uint times) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (108);
			stream.writeUByte (5);
			stream.writeUInt(fsid);
			stream.writeBool(isAutoBuy);
			stream.writeUInt(times);
			return stream;
		}
		//train up a fight spirit
		public static MemoryStream write_108_6(uint fsid, bool isAutoBuy, uint times) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (108);
			stream.writeUByte (6);
			stream.writeUInt(fsid);
			stream.writeBool(isAutoBuy);
			stream.writeUInt(times);
			return stream;
		}
		//revive a fight spirit
		public static MemoryStream write_108_7(uint fsid) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (108);
			stream.writeUByte (7);
			stream.writeUInt(fsid);
			return stream;
		}
	}
}
