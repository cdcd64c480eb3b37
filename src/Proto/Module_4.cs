/*
 * Builds the client's module 4 map packets as new MemoryStream objects, one static method per
 * action. write_4_2 and write_4_4 both use the private writePaths helper, so their path lists
 * share one layout. The other methods write fixed fields, and no method keeps any state between
 * calls.
 */
using System;
using System.IO;
using System.Collections.Generic;
using PCustomDataType;

namespace Proto {
    /// <summary>
    /// Map: each writer returns a new stream holding the module byte 4, the action byte, then the
    /// fields in parameter order.
    /// </summary>
    public class Module_4 {
		//进入地图(切换场景、传送)
		public static MemoryStream write_4_1(uint mapId, ushort x, ushort y) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (4);
			stream.writeUByte (1);
			// mapId is a uint, while x and y are each written with writeUShort.
			stream.writeUInt(mapId);
			stream.writeUShort(x);
			stream.writeUShort(y);
			return stream;
		}
		//角色移动路径
		public static MemoryStream write_4_2(List<PPath> paths) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (4);
			stream.writeUByte (2);
			// The list of paths is written after the header by writePaths, the same helper that
			// write_4_4 uses.
			writePaths(stream, paths);
			return stream;
		}
		//角色当前位置
		public static MemoryStream write_4_3(ushort x, ushort y) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (4);
			stream.writeUByte (3);
			stream.writeUShort(x);
			stream.writeUShort(y);
			return stream;
		}
		//精灵移动路径
		public static MemoryStream write_4_4(List<PPath> paths) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (4);
			stream.writeUByte (4);
			// This packet has the same layout as write_4_2; only action byte 4 distinguishes it.
			writePaths(stream, paths);
			return stream;
		}
		//精灵当前位置
		public static MemoryStream write_4_5(ushort x, ushort y) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (4);
			stream.writeUByte (5);
			stream.writeUShort(x);
			stream.writeUShort(y);
			return stream;
		}
		//拾取掉落
		public static MemoryStream write_4_6(uint dropId) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (4);
			stream.writeUByte (6);
			stream.writeUInt(dropId);
			return stream;
		}
		//副本鼓舞
		public static MemoryStream write_4_7(byte type) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (4);
			stream.writeUByte (7);
			stream.writeUByte(type);
			return stream;
		}

		//最近的敌人位置
		public static MemoryStream write_4_9() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (4);
			stream.writeUByte (9);
			return stream;
		}
		//怪物位置
		public static MemoryStream write_4_10(uint monId, uint monsterId) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (4);
			stream.writeUByte (10);
			// monId and monsterId are two separate uints, written in that order.
			stream.writeUInt(monId);
			stream.writeUInt(monsterId);
			return stream;
		}

		private static void writePaths(MemoryStream stream, List<PPath> paths) {
			// The count is sent as a ushort, so the list must hold at most 65,535 entries for the
			// count to match the pairs that follow. A null list throws at paths.Count before
			// anything is written, and an empty list writes a count of 0 with no pairs.
			stream.writeUShort((ushort)paths.Count);
			// Each entry adds path.x and then path.y, so a list of 2 paths gives a count of 2
			// followed by x, y, x, y.
			foreach (PPath path in paths) {
				stream.writeUShort(path.x);
				stream.writeUShort(path.y);
			}
		}
		//请求当前所在分线
		public static MemoryStream write_4_32() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (4);
			stream.writeUByte (32);
			return stream;
		}
		//切换到地图的某一分线
		public static MemoryStream write_4_33(uint mapId, uint instance) {
			// instance is a uint written after mapId.
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (4);
			stream.writeUByte (33);
			stream.writeUInt(mapId);
			stream.writeUInt(instance);
			return stream;
		}
	}
}
