/*
 * Builds module 123 requests, each in a new MemoryStream that starts with 123 and the action code
 * and then carries its arguments in parameter order. Most actions carry no payload; the rest send
 * ids, a role id, a result byte or log paging. The two requests that send uint lists hand them to
 * proto_util.writeLoopUInt, which decides how each list's count and items are laid out. Every
 * method returns the stream to the caller without sending it.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Proto {
    /// <summary>
    /// Rune (zifu) requests: the module byte 123, the action byte, then the fields in parameter
    /// order, as ZiFuControl sends them.
    /// </summary>
    public class Module_123 {
		//自符信息
		public static MemoryStream write_123_1() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (123);
			stream.writeUByte (1);
			return stream;
		}
		//开始精炼（防守阵容）
		public static MemoryStream write_123_3(List<uint> list) {
			// The whole list goes through proto_util.writeLoopUInt after the header; how an empty
			// list is encoded is up to that helper.
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (123);
			stream.writeUByte (3);
			proto_util.writeLoopUInt(stream, list);
			return stream;
		}
		//完成精炼
		public static MemoryStream write_123_4() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (123);
			stream.writeUByte (4);
			return stream;
		}
		//领取奖励
		public static MemoryStream write_123_5() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (123);
			stream.writeUByte (5);
			return stream;
		}
		//刷新格子
		public static MemoryStream write_123_6() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (123);
			stream.writeUByte (6);
			return stream;
		}
		//解锁格子
		public static MemoryStream write_123_7(byte num) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (123);
			stream.writeUByte (7);
			stream.writeUByte (num);
			return stream;
		}
		//可攻击列表
		public static MemoryStream write_123_8() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (123);
			stream.writeUByte (8);
			return stream;
		}
		//刷新可攻击列表
		public static MemoryStream write_123_9() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (123);
			stream.writeUByte (9);
			return stream;
		}
		//攻击
		public static MemoryStream write_123_10(ulong roleId, List<uint> list) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (123);
			stream.writeUByte (10);
			stream.writeULong (roleId);
			proto_util.writeLoopUInt(stream, list);
			return stream;
		}
		//攻击结果
		public static MemoryStream write_123_11(byte result) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (123);
			stream.writeUByte (11);
			stream.writeUByte (result);
			return stream;
		}
		//日志
		public static MemoryStream write_123_12(byte type, byte page) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (123);
			stream.writeUByte (12);
			stream.writeUByte (type);
			stream.writeUByte (page);
			return stream;
		}
		//防守日志已读
		public static MemoryStream write_123_13() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (123);
			stream.writeUByte (13);
			return stream;
		}
		//购买攻击次数
		public static MemoryStream write_123_14() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (123);
			stream.writeUByte (14);
			return stream;
		}
    }
}
