using System.IO;

namespace Proto {
    /// <summary>
    /// Activity exchange requests: the module byte, the action byte, then the arguments in order.
    /// </summary>
    public class Module_16 {
		//活动兑换列表
		public static MemoryStream write_16_1() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (16);
			stream.writeUByte (1);
			return stream;
		}
		//活动兑换
		public static MemoryStream write_16_2(ushort id, ushort num) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (16);
			stream.writeUByte (2);
			stream.writeUShort(id);
			stream.writeUShort(num);
			return stream;
		}
		//魔晶兑换列表
		public static MemoryStream write_16_3(ushort type) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (16);
			stream.writeUByte (3);
			stream.writeUShort(type);
			return stream;
		}
		//魔晶兑换
		public static MemoryStream write_16_4(ushort id, ushort num) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (16);
			stream.writeUByte (4);
			stream.writeUShort(id);
			stream.writeUShort(num);
			return stream;
		}
	}
}
