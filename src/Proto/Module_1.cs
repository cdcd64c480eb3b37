using System;
using System.IO;

namespace Proto {
    /// <summary>
    /// Login: each writer returns a new stream holding the module byte 1, the action byte, then
    /// the fields in parameter order.
    /// </summary>
    public class Module_1 {
		//登录
		public static MemoryStream write_1_1(string accountName, uint serverId) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (1);
			stream.writeUByte (1);
			stream.writeString(accountName);
			stream.writeUInt(serverId);
			return stream;
		}
		//创建角色
		public static MemoryStream write_1_2(string name, byte job, byte sex) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (1);
			stream.writeUByte (2);
			stream.writeString(name);
			stream.writeUByte(job);
			stream.writeUByte(sex);
			return stream;
		}
		//进入游戏
		public static MemoryStream write_1_3(ulong roleId) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (1);
			stream.writeUByte (3);
			stream.writeULong(roleId);
			return stream;
		}
		//心跳
		public static MemoryStream write_1_4() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (1);
			stream.writeUByte (4);
			return stream;
		}
	}
}
