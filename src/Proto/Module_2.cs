/*
 * Builds friend and relation requests for module 2, each as a new MemoryStream holding 2, the
 * action code and then at most two arguments. The list requests (actions 1 to 4 and 10) carry
 * nothing, the search sends a string, paging sends a ushort page, and every action aimed at one
 * role sends its id as a ulong. Nothing is sent or cached here; the caller owns the returned
 * stream.
 */
using System;
using System.IO;

namespace Proto {
    /// <summary>
    /// Relations (friends): each writer returns a new stream holding the module byte 2, the action
    /// byte, then the fields in parameter order.
    /// </summary>
    public class Module_2 {
		//好友列表(双向)
		public static MemoryStream write_2_1() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (2);
			stream.writeUByte (1);
			return stream;
		}
		//最近联系人
		public static MemoryStream write_2_2() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (2);
			stream.writeUByte (2);
			return stream;
		}
		//申请列表
		public static MemoryStream write_2_3() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (2);
			stream.writeUByte (3);
			return stream;
		}
		//附近的人
		public static MemoryStream write_2_4() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (2);
			stream.writeUByte (4);
			return stream;
		}
		//搜索角色
		public static MemoryStream write_2_5(string nameOrId) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (2);
			stream.writeUByte (5);
			stream.writeString(nameOrId);
			return stream;
		}
		//申请加好友
		public static MemoryStream write_2_6(ulong roleId) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (2);
			stream.writeUByte (6);
			stream.writeULong(roleId);
			return stream;
		}
		//回复申请
		public static MemoryStream write_2_7(ulong roleId, bool agree) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (2);
			stream.writeUByte (7);
			stream.writeULong(roleId);
			stream.writeBool(agree);
			return stream;
		}
		//删除好友
		public static MemoryStream write_2_8(ulong roleId) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (2);
			stream.writeUByte (8);
			stream.writeULong(roleId);
			return stream;
		}
		//黑名单(分页)
		public static MemoryStream write_2_9(ushort page) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (2);
			stream.writeUByte (9);
			stream.writeUShort(page);
			return stream;
		}
		//仇人列表
		public static MemoryStream write_2_10() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (2);
			stream.writeUByte (10);
			return stream;
		}
		//删除仇人
		public static MemoryStream write_2_11(ulong roleId) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (2);
			stream.writeUByte (11);
			stream.writeULong(roleId);
			return stream;
		}
		//加入黑名单
		public static MemoryStream write_2_12(ulong roleId) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (2);
			stream.writeUByte (12);
			stream.writeULong(roleId);
			return stream;
		}
		//移出黑名单
		public static MemoryStream write_2_13(ulong roleId) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (2);
			stream.writeUByte (13);
			stream.writeULong(roleId);
			return stream;
		}
	}
}
