using System;
using System.Collections.Generic;
using System.IO;

namespace Proto {
    /// <summary>
    /// Requests of the summoned boss module (47): the module byte, the action byte, then the arguments.
    /// </summary>
    public class Module_47 {
		//the summoned bosses of the day
		public static MemoryStream write_47_1() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (47);
			stream.writeUByte (1);
			return stream;
		}
		//bet on a summoned boss
		public static MemoryStream write_47_2(ushort id, byte betRate, List<uint> betBoss) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (47);
			stream.writeUByte (2);
			stream.writeUShort(id);
			stream.writeUByte(betRate);
			stream.writeUShort((ushort)betBoss.Count);
			foreach (uint item in betBoss)
			{
				stream.writeUInt(item);
			}
			return stream;
		}
		//take a summoned boss reward
		public static MemoryStream write_47_5(ushort id, byte type) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (47);
			stream.writeUByte (5);
			stream.writeUShort(id);
			stream.writeUByte(type);
			return stream;
		}
		//a summoned boss's details
		public static MemoryStream write_47_6(ushort id) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (47);
			stream.writeUByte (6);
			stream.writeUShort(id);
			return stream;
		}
    }
}
