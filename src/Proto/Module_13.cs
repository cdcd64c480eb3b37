/*
 * Builds skill requests for module 13. Each method opens a new MemoryStream, writes 13 and its
 * action code, appends its arguments in parameter order and returns the stream for the caller to
 * send. The action codes are not contiguous (1, 4, 5, 6, 15, 23, 24), and the list request leaves
 * the list layout to proto_util.writeLoopUInt.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto {
    /// <summary>
    /// Skill requests. Each writer puts the module byte, then the action byte, then its
    /// arguments in order.
    /// </summary>
    public class Module_13 {
		//释放技能
		public static MemoryStream write_13_1(uint skillId, ushort x, ushort y, ushort angle) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (13);
			stream.writeUByte (1);
			stream.writeUInt(skillId);
			stream.writeUShort(x);
			stream.writeUShort(y);
			stream.writeUShort(angle);
			return stream;
		}
		//学习(升级)技能
		public static MemoryStream write_13_4(uint skillId) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (13);
			stream.writeUByte (4);
			stream.writeUInt(skillId);
			return stream;
		}
		//一键升级技能
		public static MemoryStream write_13_5(uint skillId) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (13);
			stream.writeUByte (5);
			stream.writeUInt(skillId);
			return stream;
		}
		//全部技能升级
		public static MemoryStream write_13_6(List<uint> skillIds) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (13);
			stream.writeUByte (6);
			proto_util.writeLoopUInt(stream, skillIds);
			return stream;
		}
		//升级修炼技能
		public static MemoryStream write_13_23(uint skillId, byte useItem) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (13);
			stream.writeUByte (23);
			stream.writeUInt(skillId);
			stream.writeUByte(useItem);
			return stream;
		}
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
