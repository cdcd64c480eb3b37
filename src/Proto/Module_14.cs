using System.IO;

namespace Proto {
    /// <summary>
    /// Smelt (forge) requests. Each writer puts the module byte, then the action byte, then its
    /// arguments in order.
    /// </summary>
    public class Module_14 {
		//装备转系
		public static MemoryStream write_14_32(byte repos, uint equipId) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (14);
			stream.writeUByte (32);
			stream.writeUByte(repos);
			stream.writeUInt(equipId);
			return stream;
		}
		//装备转职
		public static MemoryStream write_14_36(byte repos, uint equipId) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (14);
			stream.writeUByte (36);
			stream.writeUByte(repos);
			stream.writeUInt(equipId);
			return stream;
		}
		//购买并使用
		public static MemoryStream write_14_48(uint goodsId, uint num) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (14);
			stream.writeUByte (48);
			stream.writeUInt(goodsId);
			stream.writeUInt(num);
			return stream;
		}
		//提升幸运（使用祝福油）
		public static MemoryStream write_14_49(bool autoBuy) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (14);
			stream.writeUByte (49);
			stream.writeBool(autoBuy);
			return stream;
		}
	}
}
