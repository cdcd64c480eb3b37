/*
 * Builds outgoing request messages for group 50. Each static method allocates its own
 * MemoryStream, writes the group byte 50 and then its own sub-code byte, writes its arguments in
 * parameter order, and hands the stream back. The class keeps no fields, so the methods share no
 * state and need no call order. Field order and field types define the message layout, so
 * reordering or retyping a write changes the bytes that every reader of that sub-code must expect.
 */
using System;
using System.IO;

namespace Proto {
    public class Module_50 {
	    //创建队伍
		public static MemoryStream write_50_1(uint mapId) {
			// A fresh stream per call keeps requests from sharing a buffer, and it is returned
			// undisposed, so the caller owns it from here on.
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (50);
			// The second byte is the only thing that tells requests in this group apart; for
			// example, write_50_1(7) emits 50, then 1, then the map id 7 through writeUInt.
			stream.writeUByte (1);
			stream.writeUInt(mapId);
			return stream;
		}
		//解散队伍
		public static MemoryStream write_50_3() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (50);
			stream.writeUByte (3);
			return stream;
		}
		public static MemoryStream write_50_4(System.Byte channel,System.UInt64 roleId) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (50);
			stream.writeUByte (4);
			// The one-byte channel goes before the 64-bit role id, and its Byte type limits it to
			// 0–255.
			stream.writeUByte(channel);
			stream.writeULong(roleId);
			return stream;
		}
		//修改状态
		public static MemoryStream write_50_5(uint teamId,uint mapId) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (50);
			stream.writeUByte (5);
			// Team id comes before map id, and both are uint, so swapped arguments at a call site
			// still compile and each value lands in the other's slot.
			stream.writeUInt(teamId);
			stream.writeUInt(mapId);
			return stream;
		}
		//加入队伍
		public static MemoryStream write_50_6(uint teamId) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (50);
			stream.writeUByte (6);
			stream.writeUInt(teamId);
			return stream;
		}
		//同意邀请
		public static MemoryStream write_50_7(System.UInt64 roleId,System.Boolean agree) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (50);
			stream.writeUByte (7);
			stream.writeULong(roleId);
			// The flag follows the role id, so the two values must be read back in that order.
			stream.writeBool(agree);
			return stream;
		}
		//退出队伍
		public static MemoryStream write_50_8() {
			MemoryStream stream = new MemoryStream ();
			// Argument-free requests like this one consist only of the group and sub-code bytes.
			stream.writeUByte (50);
			stream.writeUByte (8);
			return stream;
		}
		//开始活动
		public static MemoryStream write_50_9() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (50);
			stream.writeUByte (9);
			return stream;
		}
		//邀请
		public static MemoryStream write_50_10(System.UInt64 roleId) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (50);
			stream.writeUByte (10);
			stream.writeULong(roleId);
			return stream;
		}
		//自动匹配队伍
		public static MemoryStream write_50_11(uint mapId,ushort minLvl,ushort maxLvl) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (50);
			stream.writeUByte (11);
			stream.writeUInt(mapId);
			// Levels are written as given, with no check that minLvl ≤ maxLvl; a call with (3, 20,
			// 10) still emits 50, 11, 3, 20, 10.
			stream.writeUShort(minLvl);
			stream.writeUShort(maxLvl);
			return stream;
		}
		//自动加入队伍
		public static MemoryStream write_50_12(System.Boolean autoJoin) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (50);
			stream.writeUByte (12);
			stream.writeBool(autoJoin);
			return stream;
		}
		//取消自动加入
		public static MemoryStream write_50_13() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (50);
			stream.writeUByte (13);
			return stream;
		}
		//数据条数排序方式转换
		public static MemoryStream write_50_14(System.Byte type) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (50);
			stream.writeUByte (14);
			stream.writeUByte(type);
			return stream;
		}
		//附近组队一键加入
		public static MemoryStream write_50_15(uint mapId) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (50);
			stream.writeUByte (15);
			stream.writeUInt(mapId);
			return stream;
		}
		//查看队伍详情
		public static MemoryStream write_50_16(uint teamId) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (50);
			stream.writeUByte (16);
			stream.writeUInt(teamId);
			return stream;
		}
		//取消匹配队伍
		public static MemoryStream write_50_21() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (50);
			stream.writeUByte (21);
			return stream;
		}
		//弹劾队长
		public static MemoryStream write_50_22(uint teamId,System.UInt64 roleId) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (50);
			stream.writeUByte (22);
			// Here a uint team id comes before the 64-bit role id, and the pair is always written
			// in that fixed order.
			stream.writeUInt(teamId);
			stream.writeULong(roleId);
			return stream;
		}
		//再次匹配队伍
		public static MemoryStream write_50_24() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (50);
			stream.writeUByte (24);
			return stream;
		}
		//取消再次匹配队伍
		public static MemoryStream write_50_25() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (50);
			stream.writeUByte (25);
			return stream;
		}
		//收取队伍副本奖励
		public static MemoryStream write_50_26() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (50);
			stream.writeUByte (26);
			return stream;
		}
		//放弃队伍副本奖励
		public static MemoryStream write_50_27() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (50);
			stream.writeUByte (27);
			return stream;
		}
		public static MemoryStream write_50_30(System.UInt64 roleId) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (50);
			// The payload has the same shape as write_50_10, a single 64-bit role id, so the
			// sub-code 30 in the second byte is what separates the two requests.
			stream.writeUByte (30);
			stream.writeULong(roleId);
			return stream;
		}
		//临时队长
		public static MemoryStream write_50_31() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (50);
			stream.writeUByte (31);
			return stream;
		}
    }
}
