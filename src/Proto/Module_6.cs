/*
 * Builds the client's module 6 task packets as new MemoryStream objects, one static method per
 * action. The methods share no state and can be called in any order. Most of them send a uint
 * taskId, and several pair it with a uint npcId.
 */
using System;
using System.IO;

namespace Proto {
    /// <summary>
    /// Tasks: each writer returns a new stream holding the module byte 6, the action byte, then
    /// the fields in parameter order.
    /// </summary>
    public class Module_6 {
		//任务信息
		public static MemoryStream write_6_1() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (6);
			stream.writeUByte (1);
			return stream;
		}
		//接受任务
		public static MemoryStream write_6_2(uint taskId, uint npcId) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (6);
			stream.writeUByte (2);
			// write_6_2, 6_4 and 6_10 all send taskId and then npcId as uints, so only the action
			// byte separates accepting, submitting and talking.
			stream.writeUInt(taskId);
			stream.writeUInt(npcId);
			return stream;
		}
		//放弃任务
		public static MemoryStream write_6_3(uint taskId) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (6);
			stream.writeUByte (3);
			// Abandoning sends only the taskId, with no npcId.
			stream.writeUInt(taskId);
			return stream;
		}
		//提交任务
		public static MemoryStream write_6_4(uint taskId, uint npcId) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (6);
			stream.writeUByte (4);
			stream.writeUInt(taskId);
			stream.writeUInt(npcId);
			return stream;
		}
		//快速完成
		public static MemoryStream write_6_8(byte taskType, byte type) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (6);
			stream.writeUByte (8);
			// taskType comes before type, and both are single bytes, so write_6_8(3, 1) sends 6,
			// 8, 3, 1.
			stream.writeUByte(taskType);
			stream.writeUByte(type);
			return stream;
		}
		//与NPC对话
		public static MemoryStream write_6_10(uint taskId, uint npcId) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (6);
			stream.writeUByte (10);
			stream.writeUInt(taskId);
			stream.writeUInt(npcId);
			return stream;
		}
		//领取抽奖奖励
		public static MemoryStream write_6_21(byte type, byte n) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (6);
			stream.writeUByte (21);
			// n is one raw byte after type; nothing here limits its value.
			stream.writeUByte(type);
			stream.writeUByte(n);
			return stream;
		}
		//刷新星级
		public static MemoryStream write_6_24(uint taskId) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (6);
			stream.writeUByte (24);
			stream.writeUInt(taskId);
			return stream;
		}
		//播放任务动作
		public static MemoryStream write_6_26(uint taskId, byte type) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (6);
			stream.writeUByte (26);
			// Unlike write_6_8, the uint taskId comes before the type byte.
			stream.writeUInt(taskId);
			stream.writeUByte(type);
			return stream;
		}
	}
}
