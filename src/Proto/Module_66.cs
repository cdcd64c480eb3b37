using System.Collections.Generic;
using System.IO;

namespace Proto {
    /// <summary>
    /// Mount requests: list, add, ride, feed, train, save training, evolve, evolve rates, rebirth.
    /// Each writer puts the module byte, then the action byte, then its arguments in order.
    /// </summary>
    public class Module_66 {
		//the mounts
		public static MemoryStream write_66_1(byte type) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (66);
			stream.writeUByte (1);
			stream.writeUByte(type);
			return stream;
		}
		//add a mount
		public static MemoryStream write_66_2(uint id) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (66);
			stream.writeUByte (2);
			stream.writeUInt(id);
			return stream;
		}
		//ride or get off a mount
		public static MemoryStream write_66_3(uint id, byte grade) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (66);
			stream.writeUByte (3);
			stream.writeUInt(id);
			stream.writeUByte(grade);
			return stream;
		}
		//feed a mount
		public static MemoryStream write_66_4(uint id, List<PCustomDataType.PKeyValue> listGoods) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (66);
			stream.writeUByte (4);
			stream.writeUInt(id);
			PCustomDataType.PKeyValue.writeLoop(stream, listGoods);
			return stream;
		}
		//train a mount
		public static MemoryStream write_66_5(uint id) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (66);
			stream.writeUByte (5);
			stream.writeUInt(id);
			return stream;
		}
		//save a mount's training
		public static MemoryStream write_66_6(uint id) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (66);
			stream.writeUByte (6);
			stream.writeUInt(id);
			return stream;
		}
		//evolve a mount
		public static MemoryStream write_66_7(uint id, byte autoBuy, byte isUseZqts, ushort luckyNum) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (66);
			stream.writeUByte (7);
			stream.writeUInt(id);
			stream.writeUByte(autoBuy);
			stream.writeUByte(isUseZqts);
			stream.writeUShort(luckyNum);
			return stream;
		}
		//the evolve rates
		public static MemoryStream write_66_9() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (66);
			stream.writeUByte (9);
			return stream;
		}
		//rebirth of a mount
		public static MemoryStream write_66_10(uint mountId) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (66);
			stream.writeUByte (10);
			stream.writeUInt(mountId);
			return stream;
		}
	}
}
