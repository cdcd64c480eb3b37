using System.Collections.Generic;
using System.IO;

namespace Proto {
    /// <summary>
    /// Wardrobe requests: the looks, wear, take off, renew, strengthen, enchant, infuse, infusion costs.
    /// Each writer puts the module byte, then the action byte, then its arguments in order.
    /// </summary>
    public class Module_72 {
		//the looks of a kind
		public static MemoryStream write_72_1(byte type) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (72);
			stream.writeUByte (1);
			stream.writeUByte(type);
			return stream;
		}
		//wear a look
		public static MemoryStream write_72_2(uint id) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (72);
			stream.writeUByte (2);
			stream.writeUInt(id);
			return stream;
		}
		//take off a look
		public static MemoryStream write_72_3(uint id) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (72);
			stream.writeUByte (3);
			stream.writeUInt(id);
			return stream;
		}
		//renew a look
		public static MemoryStream write_72_4(uint id) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (72);
			stream.writeUByte (4);
			stream.writeUInt(id);
			return stream;
		}
		//strengthen a look
		public static MemoryStream write_72_5(uint id, byte times, bool isAutoBuy) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (72);
			stream.writeUByte (5);
			stream.writeUInt(id);
			stream.writeUByte(times);
			stream.writeBool(isAutoBuy);
			return stream;
		}
		//enchant a look
		public static MemoryStream write_72_6(uint id, List<byte> lockPos, List<PCustomDataType.PKeyValue> goodsCost) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (72);
			stream.writeUByte (6);
			stream.writeUInt(id);
			proto_util.writeLoopUByte(stream, lockPos);
			PCustomDataType.PKeyValue.writeLoop(stream, goodsCost);
			return stream;
		}
		//infuse a look
		public static MemoryStream write_72_7(uint id, byte type) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (72);
			stream.writeUByte (7);
			stream.writeUInt(id);
			stream.writeUByte(type);
			return stream;
		}
		//the infusion costs
		public static MemoryStream write_72_8() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (72);
			stream.writeUByte (8);
			return stream;
		}
	}
}
